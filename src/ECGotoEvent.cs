/*
 * Touch event that either opens a detail panel or moves to another scene. It first takes the
 * source name from SourceObject when one is set, then posts DetailEventData if present, and
 * otherwise goes to scene Name either directly or through a GUI fade.
 */
using UnityEngine;

public class ECGotoEvent : ECTouchEvent
{
	public string Name;
	public float TextDelay;
	public string[] TextKeys;
	public float Delay;
	public bool Chapter;
	public ECDetailEventData DetailEventData;
	public bool IsQuick;
	public string Source;
	public GameObject SourceObject;
	
	public override bool OnTouch()
	{
		base.OnTouch();
		
		if(SourceObject != null)
		{
			// Strips the instantiation suffix, so that "door(Clone)" becomes "door".
			Source = SourceObject.name.Replace("(Clone)", string.Empty);
		}
		
		if(DetailEventData != null)
		{
			if(Sound != null) GameManager.Sound.PlaySE(Sound.name);
			NotificationCenter.Instance.PostNotification("MSG_DETAIL_EVENT", DetailEventData);
		}
		else 
		{
			if(Sound != null) GameManager.Sound.PlaySE(Sound.name);
			if(IsQuick)
			{
				GameController.Instance.GoToSceneQuick(Name, Source);
			}
			else
			{
				// The scene load is deferred to the callback passed to Fade.
				Singleton<GUIGroup>.Instance.Fade(()=>{
		                GameController.Instance.LoadScene(Name, Source);
	            });
			}
		}
		
		return true;
	}
}
