/*
 * A touch without item_bar shows a hint instead of base handling. Each flag change checks whether
 * all four window screws are done.
 */
using UnityEngine;

public class ECFRoomNejiEvent : ECTouchEvent
{
	public override void OnFlagChanged (object flagName)
	{
		base.OnFlagChanged(flagName);
		// The exit flag is set to 1 only once, when all four screws read 4 and the exit flag is
		// still 0.
		if (FlagManager.Instance.GetFlagStatus(ECEventFlags.f_room_exit) == 0 
	        && FlagManager.Instance.GetFlagStatus(ECEventFlags.f_windows_neji1) == 4 
	        && FlagManager.Instance.GetFlagStatus(ECEventFlags.f_windows_neji2) == 4 
	        && FlagManager.Instance.GetFlagStatus(ECEventFlags.f_windows_neji3) == 4 
	        && FlagManager.Instance.GetFlagStatus(ECEventFlags.f_windows_neji4) == 4)
		{
			FlagManager.Instance.SetFlagStatus(ECEventFlags.f_room_exit, 1, true, true);
		}
	}

	public override bool OnTouch()
	{
		if (Singleton<ItemManager>.Instance.CurrentItem != "item_bar")
		{
			ECTextEvent.Show(Strings.LK_F_UP_KUGI);
			return true;
		}
		return base.OnTouch();
	}
}
