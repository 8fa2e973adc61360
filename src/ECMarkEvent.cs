/*
 * Collectable mark that plays its sound, sets its flag to touched and posts MSG_GET_MARK with its
 * Type on the first valid touch.
 */
using UnityEngine;

public class ECMarkEvent : ECTouchEvent
{
	public ECSilverlightEvent Silverlight;
	
	public override bool OnTouch()
	{
		// A linked silverlight has to be showing before the mark can be collected.
		if(Silverlight != null && !Silverlight.IsShowed)
		{
			return false;
		}
		
		// A mark that is already touched returns false, so the sound and the message happen only
		// once.
		if (FlagManager.Instance.GetFlagStatus(Flag) != FlagStatus.Touched)
		{
			if (Sound != null)
			{
				GameManager.Sound.PlaySE(Sound.name.ToString());
			}
			
			FlagManager.Instance.SetFlagStatus(Flag, FlagStatus.Touched, true, true);
			NotificationCenter.Instance.PostNotification("MSG_GET_MARK", Type);
			
			return true;
		}
		
		return false;
	}
}
