/*
 * Extends the password lock so that solving it also writes two game flags named by the inspector
 * strings, plays an unlock sound and closes the view after one second.
 */
using UnityEngine;
using System.Collections;

public class ECDeskPasswordDetailEventData : PasswordDetailEventData 
{
	public string openFlag;
	public string closeFlag;

	public override void Unlock(bool byCoin)
	{
		base.Unlock(byCoin);
		// Enum.Parse throws if closeFlag or openFlag is not an ECEventFlags name. The close flag
		// is set to 4 and the open flag to 1, with the extra true argument.
		FlagManager.Instance.SetFlagStatus ((ECEventFlags)System.Enum.Parse (typeof(ECEventFlags), closeFlag), 4 );
		FlagManager.Instance.SetFlagStatus ((ECEventFlags)System.Enum.Parse (typeof(ECEventFlags), openFlag), 1,true );
		
		StartCoroutine (CloseCoroutine());
	}

	IEnumerator CloseCoroutine ()
	{
		// Game input stays locked for the one-second sound wait, so nothing else is touched before
		// Close runs.
		GameController.Instance.Lock ();
		GameManager.Sound.PlaySE (Sounds.se_key_unlock);
		yield return new WaitForSeconds (1f);
		GameController.Instance.UnLock ();
		Close ();
	}
}
