/*
 * Runs a screw puzzle on a box. With the driver item selected, clicking a screw button spins it
 * 180 degrees over one second, and when the spin ends, that screw's flag is marked finished. Once
 * all four screw flags are finished, the open flag is set to Starting. Without the driver, a text
 * notification is posted instead.
 */
using UnityEngine;

public class ECRoomRBox : ECDetailEventData {

	/// <summary>
	/// 轉螺絲
	/// </summary>
	public void OnNejiClick(Button button)
    {
		if (Singleton<ItemManager>.Instance.CurrentItem == "item_driver") {
			// The oncomplete callback runs OnNejiRatated on this object with the button, so the
			// flag is set only after the rotation ends.
			iTween.RotateAdd (button.gameObject, iTween.Hash ("z", -180, "time", 1, "easetype", iTween.EaseType.linear, "oncomplete", "OnNejiRatated", "oncompletetarget", gameObject, "oncompleteparams", button));
			GameManager.Sound.PlaySE (Sounds.se_neji);
		} else {
			NotificationCenter.Instance.PostNotification ("MSG_TEXT_EVENT", Strings.LK_R_UP_PANEL_BOLT.ToString());
		}

	}
	 
	public void OnNejiRatated(Button button){
		// The flag key is the object name up to the first '(', so a button named "screw(1)" uses
		// the key "screw".
		FlagManager.Instance.SetFlagStatus (button.gameObject.name.Split ('(') [0], (int)ECEventStatus.FinishAll, true, true);
		if (FlagManager.Instance.GetFlagStatus (ECEventFlags.r_box_neji_1) == (int)ECEventStatus.FinishAll
			&& FlagManager.Instance.GetFlagStatus (ECEventFlags.r_box_neji_2) == (int)ECEventStatus.FinishAll
			&& FlagManager.Instance.GetFlagStatus (ECEventFlags.r_box_neji_3) == (int)ECEventStatus.FinishAll
			&& FlagManager.Instance.GetFlagStatus (ECEventFlags.r_box_neji_4) == (int)ECEventStatus.FinishAll) {
			FlagManager.Instance.SetFlagStatus (ECEventFlags.r_box_neji_open, (int)ECEventStatus.Starting, true, true);
		}
	}

}
