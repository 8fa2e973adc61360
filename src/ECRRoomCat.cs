/*
 * A touch starts a coroutine that locks input, shows a text, waits SECOND seconds, unlocks input
 * and then asks in a yes/no dialog whether to open a localized URL.
 */
using System.Collections;
using UnityEngine;

public class ECRRoomCat : ECTouchEvent
{
	/// <summary>
	/// The wait in seconds between the text and the dialog.
	/// </summary>
	public const int SECOND = 2;
	
	public override bool OnTouch()
	{
		StartCoroutine(TextCoroutine());
		return base.OnTouch();
	}
	
	public IEnumerator TextCoroutine()
	{
		GameController.Instance.Lock();
		ECTextEvent.Show(Strings.LK_R_JUSOU);
		yield return new WaitForSeconds(SECOND);
		string textkey = Strings.LK_R_JUSOU_LINK.ToString();
		GameController.Instance.UnLock();
		
		MessageDialog md = MessageDialog.Show(Localize.Format(textkey), DialogButtons.YesNo);
		md.Callback = (r) =>
		{
			if(r == DialogButtons.Yes)
			{
				// Only Yes opens the URL; any other answer does nothing.
				Application.OpenURL(Localize.Format(Strings.LK_GO_JUSOU3_URL_ANDROID));
			}
		};
	}
}
