/*
 * A bolt on the bookstand. With item_driver, a touch turns it half a turn and marks its flag 4
 * after one second. When both bolt flags are 4, it marks the whole stand unlocked and closes the
 * detail view.
 */
using System.Collections;
using UnityEngine;

public class ECLRoomBook : ECTouchEvent
{

	public override bool OnTouch()
	{
		if (Singleton<ItemManager>.Instance.CurrentItem == "item_driver")
        {
			StartCoroutine(HideCoroutine());
		}
		else
		{
			ECTextEvent.Show(Strings.LK_L_UP_BOOKSTAND_BOLT);
		}
		// base.OnTouch runs in both branches, even while the coroutine is still turning.
		return base.OnTouch();
	}
	
	IEnumerator HideCoroutine()
	{
		GameManager.Sound.PlaySE(Sounds.se_neji);
		iTween.RotateAdd(gameObject, iTween.Hash("z", -180, "time", 1, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(1.0f);
		FlagManager.Instance.SetFlagStatus(Flag, 4, true, true);
        if (FlagManager.Instance.GetFlagStatus(ECEventFlags.room_l_book_lock1) == 4
            && FlagManager.Instance.GetFlagStatus(ECEventFlags.room_l_book_lock2) == 4)
		{
			FlagManager.Instance.SetFlagStatus(ECEventFlags.room_l_book_lock, 4, true, true);
			Singleton<GUIGroup>.Instance.Detail.Hide();
		}
	}
}
