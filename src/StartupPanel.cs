/*
 * Title screen. On show it displays the completion rate, plays title music, and shows either a
 * one-time store review prompt or an interstitial ad, plus a one-time message after the first
 * clear. On enable it refreshes the mark count, hides Continue once the game is cleared and
 * restacks the visible buttons. Starting a new game runs ResetSaveDatas, which keeps pooled save
 * slots, then loads the opening; continuing loads the scene Navigation records. The other public
 * methods wipe PlayerPrefs, add coins, open the save list after repeated taps, or log completion
 * flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StartupPanel : Panel
{
	public tk2dTextMesh CurrentMarkCount;
	public bool IsShowReview;
	public Transform ButtonParent;
	public tk2dTextMesh CurrentCompleteRate;
	public GameObject ContinueButton;
	public int CurrentShowSave;

	protected override void OnPanelShowed()
	{
		base.OnPanelShowed();

		// クリア率表示.
		CurrentCompleteRate.text = Localize.Format(global::Strings.LK_COMPLETE_RATE, GameController.Instance.GetCompleteRate());
		
		// bgm再生.
		GameManager.Sound.PlayBGM(Musics.bgm_title);
			
		// レビューでお願いのダイアログ表示.
		if (IsShowReview)
		{
			// The flag is cleared before the prompt, so the review dialog appears once per setting
			// of the flag; otherwise an interstitial is shown.
			IsShowReview = false;
			
			// タイトル、本文、URL
			ShareService.Instance.ShareToStore(Localize.Format(global::Strings.LK_REVIEW_DIALOG_TITLE, new object[0]), Localize.Format(global::Strings.LK_REVIEW_DIALOG_CONTENT, new object[0]), Localize.Format(global::Strings.LK_REVIEW_URL, new object[0]));
		}
		else
		{
			Singleton<AdvertisementManager>.Instance.ShowInterstitial();
		}

        // The KissShowed entry in PlayerPrefs limits this message to the first show after exactly
        // one clear.
        if (PlayerDatas.Instance.GameClearedCount == 1 && PlayerPrefs.GetInt("KissShowed") == 0)
        {
            MessageDialog.Show(Localize.Format("LK_KISS_DEC"), DialogButtons.OK);
            PlayerPrefs.SetInt("KissShowed", 1);
            PlayerPrefs.Save();
        }
    }

    public void jusou_link_1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.horror");
    }

    public void jusou_link_2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.horror2");
    }

    protected override void OnEscape()
	{
        // Escape on the title screen quits the app instead of going back.
        Native.ApplicationQuit();
	}
    
	private void OnEnable()
	{
		CurrentMarkCount.text = string.Empty + PlayerDatas.GetCurrentMarkCount() + "/" + PlayerDatas.GetTotalMarkCount();
		
		// Continue is hidden once the game is cleared, and the layout loop below then skips it.
		ContinueButton.SetActive(!PlayerDatas.Instance.IsGameCleared);
		
		int num = 0;
		// Only active children are stacked, 70 units apart from the top: with the second of three
		// buttons hidden, the other two land at 0 and -70.
		for (int i = 0; i < ButtonParent.childCount; i++)
		{
			Transform transform = ButtonParent.GetChild(i);
			if (transform.gameObject.activeInHierarchy)
			{
                transform.SetLocalY(num++ * -70);
			}
		}
	}

	private void EdgesApps()
	{
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=ja");
    }

	public void GameStart()
	{
		// A visible Continue button means progress exists, so the player must confirm before it is
		// overwritten; both branches run the same fade-and-reset sequence.
		if (this.ContinueButton.gameObject.activeInHierarchy)
		{
			MessageDialog messageDialog = MessageDialog.Show(Localize.Format(global::Strings.LK_CLEAR_SAVE_DATA, new object[0]), DialogButtons.YesNo);
			messageDialog.Callback = delegate(DialogButtons b)
			{
				if (b == DialogButtons.Yes)
				{
					GameManager.Sound.StopBGM(2f);
					Singleton<GUIGroup>.Instance.Fade(delegate
					{
						this.gameObject.SetActive(false);
						this.ResetSaveDatas();
						GameController.Instance.LoadGameData();
						Singleton<GUIGroup>.Instance.ShowOpeningPanel();
					}, 2f);
				}
			};
		}
		else
		{
			GameManager.Sound.StopBGM(2f);
			Singleton<GUIGroup>.Instance.Fade(delegate
			{
				this.gameObject.SetActive(false);
				ResetSaveDatas();
				GameController.Instance.LoadGameData();
				Singleton<GUIGroup>.Instance.ShowOpeningPanel();
			}, 2f);
		}
	}

    /// <summary>
    /// Order matters: master flag values are read before ClearAllDatas and pooled slot strings are
    /// copied aside, then both are written back before saving and reloading PlayerDatas and
    /// Navigation.
    /// </summary>
    public void ResetSaveDatas()
    {
        List<SaveData> oSaveDatas = new List<SaveData>();

        for (int i = 0; i < MasterDatas.Saves.Count; i++)
        {
            SaveData oData = MasterDatas.Saves[i];

            // Each master entry takes the value currently stored for its flag, or its DefaultValue
            // when none is stored, so all master-listed flags survive the clear; bool flags are
            // read as int.
            if (oData.Type == "int" || oData.Type == "bool")
            {
                oData.Value = Persistence.GetValue<int>(Persistence.ConvertKey(oData.Flag), Convert.ToInt32(oData.DefaultValue)).ToString();
            }
            else if (oData.Type == "float")
            {
                oData.Value = Persistence.GetValue<float>(Persistence.ConvertKey(oData.Flag), Convert.ToSingle(oData.DefaultValue)).ToString();
            }
            else if (oData.Type == "string")
            {
                oData.Value = Persistence.GetValue<string>(Persistence.ConvertKey(oData.Flag), oData.DefaultValue).ToString();
            }
        }

        string saveDataPoolKeys = PlayerPrefs.GetString("SaveDataPoolKeys");

        if (!string.IsNullOrEmpty(saveDataPoolKeys))
        {
            // Each pooled slot's stored string is copied out so that ClearAllDatas doesn't lose
            // it.
            string[] keys = saveDataPoolKeys.Split(',');

            for (int i = 0; i < keys.Length; i++)
            {
                // 退避.
                SaveData data = new SaveData();
                data.Flag = keys[i];
                data.DefaultValue = string.Empty;
                data.Value = PlayerPrefs.GetString(data.Flag);
                oSaveDatas.Add(data);
            }
        }

        ECFDeskGotoEvent.CurrentPassword = string.Empty;

        Persistence.ClearAllDatas();

        for (int i = 0; i < MasterDatas.Saves.Count; i++)
        {
            SaveData data = MasterDatas.Saves[i];

            if (data.Type == "int")
            {
                Persistence.SetValue(Persistence.ConvertKey(data.Flag), Convert.ToInt32(data.Value));
            }
            else if (data.Type == "bool")
            {
                // Bools are held as int text, so 1 becomes true and any other number false.
                Persistence.SetValue(Persistence.ConvertKey(data.Flag), Convert.ToInt32(data.Value) == 1);
            }
            else if (data.Type == "float")
            {
                Persistence.SetValue(Persistence.ConvertKey(data.Flag), Convert.ToSingle(data.Value));
            }
            else if (data.Type == "string")
            {
                Persistence.SetValue(Persistence.ConvertKey(data.Flag), data.Value);
            }
        }

        // セーブデータ復旧.
        for (int i = 0; i < oSaveDatas.Count; i++)
        {
            var data = oSaveDatas[i];
            // Slot strings are written back raw under their own keys, not through ConvertKey.
            PlayerPrefs.SetString(data.Flag, data.Value);
        }

        Persistence.Save();

        // Reloads the in-memory player and navigation state from the rewritten storage.
        PlayerDatas.Instance.Load();
        Singleton<Navigation>.Instance.Load();
    }
    
	public void Setting()
	{
		Singleton<GUIGroup>.Instance.ShowSettingPanel(true);
	}
	
	public void Achivment()
	{
		PlayerServices.Instance.ShowAchievements();
	}

	public void Review()
	{
		ShareService.Instance.ShareToStore(Localize.Format(global::Strings.LK_REVIEW_DIALOG_TITLE, new object[0]), Localize.Format(global::Strings.LK_REVIEW_DIALOG_CONTENT, new object[0]), Localize.Format(global::Strings.LK_REVIEW_URL, new object[0]));
	}

	public void GameContinue()
	{
		// The music fades over 2 seconds in step with the 2-second screen fade.
		GameManager.Sound.StopBGM(2f);

		Singleton<GUIGroup>.Instance.Fade(delegate
		{
			this.gameObject.SetActive(false);
			// コンテニューじゃなくて、現在のシーンに飛ぶ.
			GameController.Instance.LoadScene(Singleton<Navigation>.Instance.CurrentScene, Singleton<Navigation>.Instance.CurrentSource);
		}, 2f);
	}
	
	// セーブデータ状況整理用１.(主にパッチ用.)
	public void Save1()
	{
		// Flushes PlayerPrefs and reloads game data before continuing.
		PlayerPrefs.Save();
		GameController.Instance.LoadGameData();
		
		GameContinue();
	}
	
	// セーブデータ削除用.
	public void Save2()
	{
		// Save2 through Save5 each wipe all PlayerPrefs, flush, reload game data from the empty
		// store, then continue.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		GameController.Instance.LoadGameData();
		
		GameContinue();
	}
	
	// セーブデータ整理用２.
	public void Save3()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		GameController.Instance.LoadGameData();
		
		GameContinue();
	}

	// セーブデータ整理用３.
	public void Save4()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		GameController.Instance.LoadGameData();
		
		GameContinue();
	}

	// セーブデータ整理用４.
	public void Save5()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		GameController.Instance.LoadGameData();
		
		GameContinue();
	}

	public void AddCoin10()
	{
		PlayerDatas.Instance.AddCoin(10);
	}
	
	public void ResetAll()
	{
		// Removes every PlayerPrefs key, pooled save slots included.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
	
	public void ShowSave()
	{
		// The save list opens only from the eleventh tap on; the counter isn't reset here, so
		// every later tap opens it directly.
		CurrentShowSave++;
		if(CurrentShowSave > 10)
		{
			Singleton<GUIGroup>.Instance.ShowSaveDataPanel();
		}
	}
	
	public void PrintCompleteRate()
	{
		string[] flags = System.Enum.GetNames(typeof(ECEventFlags));
		
		// completedCount counts every ECEventFlags name starting with "clear_" and currentCount
		// those with Complete status; the pair is logged as e.g. "3/ 8".
		float completedCount = 0;
		float currentCount = 0;
		
		string str = "CompleteRate\n";
		
		for(int i=0 ; i<flags.Length ; i++)
		{
			// コンプ率に関わるもののみチェック.
			if(flags[i].StartsWith("clear_") )
			{
				completedCount++;
				
				if(FlagManager.Instance.GetFlagStatus(flags[i]) == FlagStatus.Complete)
				{
					currentCount++;
				}
				
				str += flags[i] + ":"+ FlagManager.Instance.GetFlagStatus(flags[i]) + "\n";
				Debug.Log (flags[i] + ":"+ FlagManager.Instance.GetFlagStatus(flags[i]) + "\n");
			}
		}
		
		str += currentCount+"/ " + completedCount;
		
		Debug.Log (currentCount+"/ " + completedCount);
	}
}
