/*
 * Touch event that plays its optional sound and posts the first detail-data prefab under
 * MSG_DETAIL_EVENT.
 */
using UnityEngine;

public class ECDetailEvent : ECTouchEvent
{
	public ECDetailEventData[] ECDetailEventDataPrefabs;
	
	public override bool OnTouch()
	{
		if(Sound != null) GameManager.Sound.PlaySE(Sound.name);
		// The array needs at least one entry, and only the first entry is sent.
		NotificationCenter.Instance.PostNotification("MSG_DETAIL_EVENT", ECDetailEventDataPrefabs[0]);
		return true;
	}
}
