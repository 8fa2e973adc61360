/*
 * Chooses which of four box-panel objects are visible after each flag update. It starts from a
 * state where only metal is shown. Metal is hidden once r_box_neji_open is cleared, and up is
 * shown once item_glassball_seted is no longer untouched. When the battery flag is unlocked, both
 * is shown if up is shown and down is shown otherwise.
 */
using UnityEngine;

public class ECRBoxPanelEvent : ECEvent
{
	public GameObject room_r_main_both;
	public GameObject room_r_main_metal;
	public GameObject room_r_main_up;
	public GameObject room_r_main_down;
	
	public override void OnFlagChanged(object flagName)
	{
		base.OnFlagChanged(flagName);
		// The objects are reset every time, so results from an earlier flag state don't linger.
		this.room_r_main_metal.SetActive(true);
		this.room_r_main_both.SetActive(false);
		this.room_r_main_up.SetActive(false);
		this.room_r_main_down.SetActive(false);
		
		if (FlagManager.Instance.GetFlagStatus(ECEventFlags.r_box_neji_open) == FlagStatus.Cleared)
		{
			this.room_r_main_metal.SetActive(false);
		}
		
		if(FlagManager.Instance.GetFlagStatus(ECEventFlags.item_glassball_seted) != FlagStatus.UnTouched)
		{
			this.room_r_main_up.SetActive(true);
			if(FlagManager.Instance.GetFlagStatus(ECEventFlags.set_item_battery_on) == FlagStatus.UnLocked)
			{
				this.room_r_main_both.SetActive(true);
			}
		}
		
		// For example, with the battery flag unlocked but the glass-ball flag untouched, both
		// stays hidden, so down is shown.
		if(!this.room_r_main_both.activeSelf && FlagManager.Instance.GetFlagStatus(ECEventFlags.set_item_battery_on) == FlagStatus.UnLocked)
		{
			this.room_r_main_down.SetActive(true);
		}
	}
}
