/*
 * Drawer lock: a touch with item_key_blad selected consumes the key, plays an unlock sound and
 * clears the lock flag; any other touch plays a locked sound and shows a text.
 */
using UnityEngine;

public class ECRDrawerLock : ECTouchEvent
{
	public override bool OnTouch()
	{
		if (Singleton<ItemManager>.Instance.CurrentItem == "item_key_blad")
		{
			Singleton<ItemManager>.Instance.Remove("item_key_blad");
			GameManager.Sound.PlaySE(Sounds.se_key_unlock);
			FlagManager.Instance.SetFlagStatus(ECEventFlags.r_down_drawer_lock_on, FlagStatus.Cleared, true, true);
		}
		else
		{
			GameManager.Sound.PlaySE(Sounds.se_desk_lock);
			ECTextEvent.Show(Strings.LK_CLASS_COMMON_CLOCK);
		}
	
		// The base touch handling runs in both cases and supplies the result.
		return base.OnTouch();
	}
}
