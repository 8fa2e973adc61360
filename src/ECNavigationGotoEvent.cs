/*
 * Touch event that follows a navigation link out of the current scene. It searches the current
 * scene's navigation entries for the first one whose source matches, stores that entry's position
 * and direction on Navigation and in persistence, and then goes to the entry's target scene.
 */
using UnityEngine;

public class ECNavigationGotoEvent : ECTouchEvent
{
	public string Name;
	public float TextDelay;
	public string[] TextKeys;
	public float Delay;
	public bool Chapter;
	public bool IsScene;
	public bool IsQuick;
	public string Source;
	
	public override bool OnTouch()
	{
		base.OnTouch();
		var navigations = MasterDatas.Navigations[Singleton<Navigation>.Instance.CurrentScene];
		foreach(var navigationData in navigations)
		{
			// An empty Source accepts the first entry; otherwise the entry's Source must match
			// exactly.
			if (string.IsNullOrEmpty(Source) || navigationData.Source == Source)
			{
				if(Sound != null) GameManager.Sound.PlaySE(Sound.name.ToString());
				Singleton<Navigation>.Instance.CurrentX = navigationData.X;
				Singleton<Navigation>.Instance.CurrentY = navigationData.Y;
				Singleton<Navigation>.Instance.CurrentDirection = navigationData.Direction;
				// The position and direction are persisted and saved before GoToScene is called.
				Persistence.SetValue(SaveKeys.CurrentX, Singleton<Navigation>.Instance.CurrentX);
				Persistence.SetValue(SaveKeys.CurrentY, Singleton<Navigation>.Instance.CurrentY);
				Persistence.SetValue(SaveKeys.CurrentDirection, Singleton<Navigation>.Instance.CurrentDirection);
		        Persistence.Save();
				GameController.Instance.GoToScene(navigationData.To, string.Empty);
				return true;
			}
		}
		// If no entry matches, no move happens and the method returns false.
		return false;
	}
}
