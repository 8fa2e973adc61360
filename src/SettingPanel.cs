/*
 * Settings screen. Three toggles flip the music, sound and vibration flags on PlayerDatas and show
 * the matching "off" indicator, and other buttons share, open an external page, open the save
 * list, or return to the title screen.
 */
using System;
using UnityEngine;

public class SettingPanel : Panel
{
	public GameObject GoTitleButton;
	public GameObject MusicOff;
	public GameObject SoundOff;
	public GameObject VibrationOff;

	protected override void OnPanelShowing()
	{
		base.OnPanelShowing();
		
		// Each indicator is active while its setting is disabled, so the panel reflects the stored
		// flags every time it shows.
		this.MusicOff.SetActive(!PlayerDatas.Instance.IsEnableMusic);
		this.SoundOff.SetActive(!PlayerDatas.Instance.IsEnableSound);
		this.VibrationOff.SetActive(!PlayerDatas.Instance.IsEnableVibration);
	}
	
	public void Music()
	{
		PlayerDatas.Instance.IsEnableMusic = !PlayerDatas.Instance.IsEnableMusic;
		this.MusicOff.SetActive(!PlayerDatas.Instance.IsEnableMusic);
	}

	public void Sound()
	{
		PlayerDatas.Instance.IsEnableSound = !PlayerDatas.Instance.IsEnableSound;
		this.SoundOff.SetActive(!PlayerDatas.Instance.IsEnableSound);
	}

	public void Vibration()
	{
		PlayerDatas.Instance.IsEnableVibration = !PlayerDatas.Instance.IsEnableVibration;
		this.VibrationOff.SetActive(!PlayerDatas.Instance.IsEnableVibration);
	}

	public void Share()
	{
		// The share image is loaded from Resources, encoded as JPEG and passed as Base64 text
		// together with the localized message.
		ShareService.Instance.ShowShareView(Localize.Format(Strings.LK_SHARE_MESSAGE, new object[0]), Convert.ToBase64String(Resources.Load<Texture2D>("share_image").EncodeToJPG()));
	}
	
	public void GoTitle()
	{
		// The reset runs under the fade, so the game view, effects, dustbin and sound effects are
		// cleared before the startup panel appears.
		Singleton<GUIGroup>.Instance.Fade(delegate
		{
			this.gameObject.SetActive(false);
			GameController.Instance.Clear();		// 演出オブジェクトをリセット.
			Singleton<EffectController>.Instance.transform.Clear();
			Singleton<DustbinController>.Instance.transform.Clear();	// ゴミ箱をリセット.
			GameManager.Sound.StopSE();
			Singleton<MemoryWarningReciever>.Instance.DidReceiveMemoryWarning(string.Empty);
			Singleton<GUIGroup>.Instance.ShowStartupPanel();
		});
	}

	public void SaveData()
	{
		Persistence.Test();
	}

	public void Copyright()
	{
		Application.OpenURL ("http://www.developer.example");
	}
	
	public void SaveCurrentDatas()
	{
		// Shows the save list first, then hides this panel.
		Singleton<GUIGroup>.Instance.ShowSaveDataPanel();
		Hide();
	}
}
