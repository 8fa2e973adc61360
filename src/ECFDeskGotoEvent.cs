/*
 * A touchable desk element that appends its Word to a password buffer shared by every instance.
 * When the buffer contains the fixed code, it sets the desk flag once and plays an unlock sound.
 */
using System;
using UnityEngine;

public class ECFDeskGotoEvent : ECGotoEvent
{
	public string Word;
	private const string Password = "01210";
	
	public static string CurrentPassword = string.Empty;
	
	public override bool OnTouch()
	{
		CurrentPassword += Word;
		Debug.Log(CurrentPassword);
		// Contains is used rather than equality, so wrong presses before the code do not block a
		// match; nothing here clears the buffer.
		if (CurrentPassword.Contains(Password) &&
			FlagManager.Instance.GetFlagStatus(ECEventFlags.f_desk_password4_open) == 0)
		{
			FlagManager.Instance.SetFlagStatus(ECEventFlags.f_desk_password4_open, 1, true);	
			GameManager.Sound.PlaySE(Sounds.se_key_unlock);
		}
		return base.OnTouch();
	}
}
