/*
 * Plays the opening sequence until its flag is cleared. Initialize anchors the text to the UI
 * camera and, while the opening_event flag is not cleared, shows the fade sprite and starts the
 * coroutine. The coroutine stops all audio, locks input and hides the HUD, then runs timed text
 * and sound steps. It unlocks input only while the scrap detail panel is open, relocks for the
 * last line, and finally clears its flag, shows the HUD and unlocks.
 */
using UnityEngine;
using System.Collections;

public class ECOpeningEvent : ECEvent
{
	public tk2dBaseSprite Fade;
	public tk2dTextMesh Text;
	
	public override void Initialize()
	{
		base.Initialize();
		this.Text.GetComponent<tk2dCameraAnchor>().AnchorCamera = GameManager.Display.UICamera;
		
		if (FlagManager.Instance.GetFlagStatus(ECEventFlags.opening_event) != FlagStatus.Cleared)
		{
			this.Fade.gameObject.SetActive(true);
			StartCoroutine(OpeningCoroutine());
		}
	}
	
	IEnumerator OpeningCoroutine()
	{
		GameManager.Sound.StopBGM();
        GameManager.Sound.StopLoopSE();
        GameManager.Sound.StopSE();
		
		GameController.Instance.Lock();
		Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(false);
		yield return new WaitForSeconds(4);
		// Tints the title text toward fully transparent white.
		this.Text.ColorTo(new Color(1, 1, 1, 0), 2);
		yield return new WaitForSeconds(3);

		
		// Each wait lasts as many seconds as Text.Show returns for that line, so the lines play
		// one after another.
		yield return new WaitForSeconds(Singleton<GUIGroup>.Instance.Text.Show("LK_OPENING_B01"));
		yield return new WaitForSeconds(Singleton<GUIGroup>.Instance.Text.Show("LK_OPENING_B02"));
		yield return new WaitForSeconds(Singleton<GUIGroup>.Instance.Text.Show("LK_OPENING_B03"));
		yield return new WaitForSeconds(Singleton<GUIGroup>.Instance.Text.Show("LK_OPENING_B04"));
		yield return new WaitForSeconds(Singleton<GUIGroup>.Instance.Text.Show("LK_OPENING_B05"));
		
		GameManager.Sound.PlaySE(Sounds.se_ashioto);
		yield return new WaitForSeconds(8);
		
		yield return new WaitForSeconds(Singleton<GUIGroup>.Instance.Text.Show("LK_OPENING_B06"));
		
		// Fades the fade sprite from opaque black to transparent.
		this.Fade.ColorTo(new Color(0, 0, 0, 1), new Color(0, 0, 0, 0),1);
		yield return new WaitForSeconds(2);

		yield return new WaitForSeconds(Singleton<GUIGroup>.Instance.Text.Show("LK_OPENING_B07"));
		
		yield return new WaitForSeconds(2);
		
		// The first scrap flag is unlocked before its panel is shown.
		FlagManager.Instance.SetFlagStatus("LK_SCRAP_MEMO1", FlagStatus.UnLocked, true, true);
		GameManager.Sound.PlaySE(Sounds.se_getscrap);
		Singleton<GUIGroup>.Instance.ShowScrapDetailPanel("LK_SCRAP_MEMO1");
		
		// Input is unlocked only while the scrap panel is open, and the loop below checks once a
		// second whether the panel has closed.
		GameController.Instance.UnLock();
		while(Singleton<GUIGroup>.Instance.ScrapDetail.gameObject.activeInHierarchy == true)
		{
			yield return new WaitForSeconds(1);
		}
		
		// Input is locked again for the closing line of the sequence.
		GameController.Instance.Lock();
		
		yield return new WaitForSeconds(Singleton<GUIGroup>.Instance.Text.Show("LK_OPENING_B08"));
		
		yield return new WaitForSeconds(2);
		
		// Clearing the flag makes later Initialize calls skip the whole sequence.
		FlagManager.Instance.SetFlagStatus(this.Flag, FlagStatus.Cleared, true, true);
		Singleton<GUIGroup>.Instance.HUD.gameObject.SetActive(true);
		GameController.Instance.UnLock();
	}
}
