/*
 * A touch plays a sound and hides the detail view one second later.
 */
using System.Collections;
using UnityEngine;

public class ECFRoomCloseEvent : ECTouchEvent
{
	public override bool OnTouch()
	{
		// The coroutine is hosted on the GameManager so it keeps running if this component is
		// disabled.
		Singleton<GameManager>.Instance.StartCoroutine(WindowsCoroutine());
        return base.OnTouch();
	}
	
	IEnumerator WindowsCoroutine()
	{
        GameManager.Sound.PlaySE(Sounds.se_bigdoor_unlook);
		yield return new WaitForSeconds(1F);
		Singleton<GUIGroup>.Instance.Detail.Hide();
	}
}
