using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The shipped data (src/Resources) read through the paths the game uses, driving the game's jobs.
public class DataTests
{
    static void Tap(float x, float y) { GameScene.Tap(x, y, 0.1f); }

    [Fact]
    public void FlagManagerReadsTheFlagTableWithSavedValuesAndAMarkFiresItsTrigger()
    {
        string prefs = GameScene.NewPrefs(() => PlayerPrefs.SetInt("love_mark_01", 4));
        GameScene.Start(prefs);

        // Every flag the code names is in the table, at its saved value or the table's default.
        foreach (string flag in Enum.GetNames(typeof(ECEventFlags)))
            if (flag != "None") Assert.Equal(flag == "love_mark_01" ? 4 : 0, FlagManager.Instance.GetFlagStatus(flag));

        // A mark picked up (ECMarkEvent.OnTouch) sets it Touched; the TriggerTable row clears its clear_ flag.
        FlagManager.Instance.SetFlagStatus("love_mark_03", FlagStatus.Touched, true, true);
        Assert.Equal(FlagStatus.Complete, FlagManager.Instance.GetFlagStatus("clear_love_mark_03"));
        Assert.Equal(0, FlagManager.Instance.GetFlagStatus("clear_love_mark_04"));
        var heard = new System.Collections.Generic.List<object>();   // an observer leaving in its callback doesn't keep the next from hearing
        NotificationCenter.Instance.AddObserver(this, f => NotificationCenter.Instance.RemoveObserver(this, "MSG_FLAG_UPDATED"), "MSG_FLAG_UPDATED");
        NotificationCenter.Instance.AddObserver(heard, f => heard.Add(f), "MSG_FLAG_UPDATED");
        FlagManager.Instance.SetFlagStatus("love_mark_01", 0, true, true);     // a reset saved at once
        Assert.Equal(new object[] { "love_mark_01" }, heard);

        GameScene.Start(prefs);
        Assert.Equal(FlagStatus.Complete, FlagManager.Instance.GetFlagStatus("clear_love_mark_03"));
        Assert.Equal(FlagStatus.Touched, FlagManager.Instance.GetFlagStatus("love_mark_03"));
        Assert.Equal(0, FlagManager.Instance.GetFlagStatus("love_mark_01"));
        Assert.Equal(1, PlayerDatas.GetCurrentMarkCount());
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void BagListsAPickedUpItemAndFlipsItToItsBackSide()
    {
        GameScene.Start();
        GUIGroup gui = GUIGroup.Instance;
        gui.HUD.Show();
        // What an item pick-up posts (ECItemEvent.OnTouch): the HUD shows the item and puts it in the bag.
        NotificationCenter.Instance.PostNotification("MSG_GET_ITEM", "item_alarmclock");
        GameScene.Run(0.5f);
        Assert.Equal(new[] { "item_alarmclock" }, Singleton<ItemManager>.Instance.CurrentItems);
        Assert.Equal(FlagStatus.Complete, FlagManager.Instance.GetFlagStatus("clear_item_alarmclock"));
        Tap(0, -400);                 // the item panel's Hide
        GameScene.Run(0.5f);

        Tap(-280, -580);              // HUD: Bag
        GameScene.Run(0.5f);
        Assert.Equal(PanelBase.PanelStatus.Showed, gui.Bag.Status);
        ItemButton button = Assert.Single(gui.Bag.Items);
        Assert.Equal("item_alarmclock", button.Name);
        Assert.False(gui.Bag.BackButton.activeSelf);

        Tap(-240, 300);               // the item (the page's first cell, top left): its detail, with a back side
        Assert.True(button.Selected);
        ItemImage detail = Assert.Single(gui.Bag.DetailItems);
        Assert.True(gui.Bag.BackButton.activeSelf);

        Tap(0, -500);                 // Back: the image turns over
        Tap(-240, 300);               // a tap on the item during the turn is held off
        GameScene.Run(1f);
        Assert.True(button.Selected);
        Assert.True(detail.IsBack);
        Assert.Equal("item_alarmclock_b", detail.Image.material.mainTexture.name);
        Assert.False(gui.Bag.LockPanel.activeSelf);
        Assert.Equal(FlagStatus.Complete, FlagManager.Instance.GetFlagStatus("item_alarmclock_b"));
        Assert.Equal(2, PlayerPrefs.GetInt("item_alarmclock_b"));
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void EndingShowsTheCompletionRateWithItsOwnClearFlag()
    {
        // 64 clear_ flags: 13 coins and 2 bad endings saved, plus the good ending reached now, make 16.
        string prefs = GameScene.NewPrefs(() =>
        {
            for (int i = 1; i <= 13; i++) PlayerPrefs.SetInt("clear_coin_" + i.ToString("D2"), 2);
            for (int i = 0; i < 2; i++) PlayerPrefs.SetInt("clear_bad_end" + i, 2);
        });
        GameScene.Start(prefs);

        GameController.Instance.ShowEnding(7);
        GameScene.Run(0.5f);

        EndingPanel ending = GameScene.Find<EndingPanel>();
        Assert.NotNull(ending);
        Assert.Equal("Completion: 25%", ending.CompleteRate.text);
        Assert.Equal(2, PlayerPrefs.GetInt("clear_good_end"));

        GameScene.Run(14f);                             // 10 s in, the first image fades out over 3 s
        Assert.Equal(0f, ending.goodend_1.GetComponent<MeshRenderer>().material.GetColor("_TintColor").a);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void NewGameAfterAClearKeepsTheSaveTableValuesAndDropsTheRest()
    {
        string prefs = GameScene.NewPrefs(() =>
        {
            PlayerPrefs.SetInt("IsHasGameData", 1);
            PlayerPrefs.SetInt("GameClearedCount", 2);
            PlayerPrefs.SetInt("IsGameCleared", 1);
            PlayerPrefs.SetString("CoinCount", new EncryptedInt(37).EncryptedValue);
            PlayerPrefs.SetInt("IsEnableSound", 0);
            PlayerPrefs.SetInt("clear_coin_05", 2);
            PlayerPrefs.SetInt("clear_good_end", 2);
            PlayerPrefs.SetInt("love_mark_01", 2);
            PlayerPrefs.SetInt("CurrentFloor", 1);
            PlayerPrefs.SetString("ItemControllerItems", "item_tape,item_key");
        });
        GameScene.Start(prefs);
        GameScene.Run(1f);

        Tap(0, -200);                 // title: GameStart (Continue is hidden once the game is cleared)
        GameScene.Run(3f);
        Assert.NotNull(GameScene.Find<OpeningPanel>());

        Assert.Equal(2, PlayerDatas.Instance.GameClearedCount);
        Assert.True(PlayerDatas.Instance.IsGameCleared);
        Assert.Equal(37, PlayerDatas.Instance.Coin);
        Assert.False(PlayerDatas.Instance.IsEnableSound);
        Assert.True(PlayerDatas.Instance.IsEnableMusic);
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("clear_coin_05"));
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("clear_good_end"));
        Assert.Equal(0, FlagManager.Instance.GetFlagStatus("love_mark_01"));
        Assert.Equal(3, Singleton<Navigation>.Instance.CurrentFloor);
        Assert.Empty(Singleton<ItemManager>.Instance.CurrentItems);
        Assert.False(PlayerPrefs.HasKey("love_mark_01"));
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void MapOpensOnTheFloorGridWithThePlayerAtTheCentre()
    {
        string prefs = GameScene.NewPrefs(() =>
        {
            PlayerPrefs.SetInt("IsHasGameData", 1);
            PlayerPrefs.SetInt("IsShowMap", 1);
            PlayerPrefs.SetString("CurrentScene", "floor4");
        });
        GameScene.Start(prefs);
        // A blank corridor room where the scene file would have one (rooms are engine scenes, not written).
        GameScene.Room("floor4");
        GameScene.Run(1f);

        Tap(0, -200);                 // title: GameContinue, into the saved room on the fourth floor (its name shows for 4 s)
        GameScene.Run(7f);
        Assert.Equal(3, Singleton<Navigation>.Instance.CurrentFloor);
        Tap(-140, -580);              // HUD: Map
        GameScene.Run(1f);

        MapPanel map = GUIGroup.Instance.Map;
        Assert.Equal(PanelBase.PanelStatus.Showed, map.Status);
        Assert.Equal(new[] { false, false, false, true, false }, Array.ConvertAll(map.MapObjects, o => o.activeSelf));
        Assert.Equal("btn_floor4o", map.MapButtons[3].CurrentSprite.name);
        // The 42 x 24 grid of 60-unit cells centred; the player at (10, 3) lands on the panel's centre.
        Assert.Equal(-1230f, map.StartX);
        Assert.Equal(-690f, map.StartY);
        Assert.True(map.Me.gameObject.activeSelf);
        Assert.Same(map.MapObjects[3].transform, map.Me.transform.parent);
        Assert.Equal(new Vector3(510, 630, 0), map.Me.transform.localPosition);
        Assert.Equal(new Vector3(-408, -504, 0), map.MapObjects[3].transform.localPosition);
        Assert.Empty(GameScene.Errors());
    }
}
