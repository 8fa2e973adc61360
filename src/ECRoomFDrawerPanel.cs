/*
 * Handles touches on a drawer panel that accepts the magnet item. A touch while holding the magnet
 * consumes it, saves the drawer_panel flag and shows the magnet. Later touches mark the event
 * finished, and touches without either condition show a hint text.
 */
using UnityEngine;

public class ECRoomFDrawerPanel : ECTouchEvent
{
	public GameObject Magnet;

	public override void Initialize ()
	{
		base.Initialize ();
		// Restores the magnet's visibility from the saved flag, so a placed magnet stays placed
		// across sessions.
		Magnet.gameObject.SetActive (Persistence.GetValue<bool> (SaveKeys.drawer_panel));
	}

	public override bool OnTouch ()
	{
		if (Singleton<ItemManager>.Instance.CurrentItem == "item_magnet") {
			Singleton<ItemManager>.Instance.Remove("item_magnet");
			Persistence.SetValue (SaveKeys.drawer_panel, true);
			Persistence.Save ();
			Magnet.gameObject.SetActive (true);
			GameManager.Sound.PlaySE (Sounds.se_gimicopen);
			
		} else if(Persistence.GetValue<bool> (SaveKeys.drawer_panel)){
			FlagManager.Instance.SetFlagStatus(Flag, (int)ECEventStatus.FinishAll, true);
			GameManager.Sound.PlaySE (Sounds.se_gimicopen);
		}
		else{
			ECTextEvent.Show(Strings.LK_F_UP_REDBLUE);
		}
		return base.OnTouch ();
	}
}
