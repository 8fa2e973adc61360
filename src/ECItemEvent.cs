/*
 * Pickup event that may require the current item to be NeedItem; on success it plays its sound,
 * clears its flag and posts MSG_GET_ITEM with ItemID.
 */
using System.Collections.Generic;
using UnityEngine;

public class ECItemEvent : ECTouchEvent
{
	public string ItemID;
	public string Text;
	
	public override bool OnTouch()
	{
		if (NeedItem != string.Empty)
		{
			if (Singleton<ItemManager>.Instance.CurrentItem == NeedItem)
			{
				// OverItem makes the pickup consume the required item.
				if (OverItem)
				{
					Singleton<ItemManager>.Instance.Remove(NeedItem);
				}
			}
			else
			{
				if(!string.IsNullOrEmpty(Text))
				{
					NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Text);
				}
				// With the wrong item, the optional hint is shown and the touch fails without
				// changing the flag.
				return false;
			}
		}
		
		if (Sound != null)
		{
			GameManager.Sound.PlaySE(Sound.name.ToString());
		}
		FlagManager.Instance.SetFlagStatus(Flag, FlagStatus.Cleared, true, true);
		NotificationCenter.Instance.PostNotification("MSG_GET_ITEM", ItemID);
		return true;
	}
}
