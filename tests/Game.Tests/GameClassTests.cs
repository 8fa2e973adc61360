/*
 * Drives the game end to end through GameScene: each test builds a saved-preferences string,
 * starts the scene, taps screen points and advances time, then checks singletons, panels,
 * PlayerPrefs and the error log. SavedGame, StartSavedGame and Continue are meant to run in that
 * order. They make prefs with IsHasGameData set, start with a blank room_f standing in for the
 * scene Continue loads, wait a second for the title, then tap Continue and wait out the room name.
 * A test that restarts calls StartSavedGame again with the same prefs string, so the second start
 * reads what the first one saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ADF_MovieStatus = AdfurikunMovieRewardUtility.ADF_MovieStatus;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class GameClassTests
{
    // A saved game: the title shows with Continue, and Continue enters room_f (Navigation's default scene), whose name shows for 4 s.
    static string SavedGame(Action more = null)
    {
        // The extra callback runs after IsHasGameData is set, so any keys it sets land in the same
        // prefs string; passing null adds nothing.
        return GameScene.NewPrefs(() => { PlayerPrefs.SetInt("IsHasGameData", 1); if (more != null) more(); });
    }

    /// <summary>
    /// Room supplies a blank room_f before anything loads it, and the one second lets the title
    /// come up before the first tap.
    /// </summary>
    static void StartSavedGame(string prefs)
    {
        GameScene.Start(prefs);
        GameScene.Room("room_f");
        GameScene.Run(1f);
    }

    /// <summary>
    /// Each tap is followed by its own run time, half a second unless a test needs longer for a
    /// load or a fade.
    /// </summary>
    static void Tap(float x, float y, float seconds = 0.5f) { GameScene.Tap(x, y, seconds); }

    /// <summary>
    /// Eight seconds covers the room load plus the four seconds its name shows, and a non-null
    /// CurrentScene proves the room was entered.
    /// </summary>
    static void Continue() { Tap(0, -200, 8f); Assert.NotNull(GameController.Instance.CurrentScene); }

    [Fact]
    public void ValuesOfEachKindAreReadBackAfterARestart()
    {
        // One value of each stored kind is changed, then read back after a restart from the same
        // prefs.
        string prefs = SavedGame();
        StartSavedGame(prefs);
        Tap(0, -340);                                   // title: Setting
        Tap(0, 300);                                    // Music off (bool)
        Navigation nav = Singleton<Navigation>.Instance;
        nav.CurrentX = 7;                               // int
        nav.CurrentDirection = Directions.Left;         // enum
        // CurrentX and CurrentDirection are set directly, so Navigation's own Save is called
        // before the restart.
        nav.Save();
        Singleton<ItemManager>.Instance.OnGetItem("item_tape");     // List<string>
        Singleton<ItemManager>.Instance.OnGetItem("item_recorder");
        Singleton<ItemManager>.Instance.Equip("item_recorder");   // string
        Persistence.SetValue(SaveKeys.LastSaveTime, 0.25f);             // float (no SaveKeys member holds one of its own)
        Persistence.Save();

        StartSavedGame(prefs);

        Assert.False(PlayerDatas.Instance.IsEnableMusic);
        Assert.True(PlayerDatas.Instance.IsEnableSound);
        Assert.Equal(7, Singleton<Navigation>.Instance.CurrentX);
        Assert.Equal(Directions.Left, Singleton<Navigation>.Instance.CurrentDirection);
        Assert.Equal(new List<string> { "item_tape", "item_recorder" }, Singleton<ItemManager>.Instance.CurrentItems);
        Assert.Equal("item_recorder", Singleton<ItemManager>.Instance.CurrentItem);
        Assert.Equal(0.25f, Persistence.GetValue<float>(SaveKeys.LastSaveTime, 1f));
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void ASaveSlotIsMadeListedLoadedAndDeleted()
    {
        StartSavedGame(SavedGame());
        Continue();
        Tap(300, 580);                                  // HUD: Setting
        Tap(0, -100);                                   // SaveCurrentDatas: the slot list
        SaveDataPanel panel = GUIGroup.Instance.SaveData;
        Assert.True(panel.gameObject.activeInHierarchy);
        Assert.Equal(0, panel.ItemParent.childCount);

        // The timestamps bracket the slot's creation. With the yyyy-MM-dd HH:mm:ss layout,
        // comparing the text orders it by time, so InRange works on the labels.
        string before = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        Tap(0, -500);                                   // NewGame
        Assert.Equal(1, panel.ItemParent.childCount);
        SaveDataItem row = panel.ItemParent.GetChild(0).GetComponent<SaveDataItem>();
        // The pool was empty before, so its key string holds only this new slot's key.
        Assert.Equal(PlayerPrefs.GetString("SaveDataPoolKeys"), row.SaveKey);
        string after = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        Assert.InRange(row.Title.text, "Created: " + before, "Created: " + after);
        Assert.InRange(row.LastSaveTime.text, "Front room\n" + before, "Front room\n" + after);
        Assert.True(row.IsUsing.activeSelf);

        // Progress after the save is undone by loading the slot.
        PlayerDatas.Instance.AddCoin(5);
        Singleton<Navigation>.Instance.Rotate(Directions.Back);
        Tap(-200, 400, 7f);                             // the row's LoadGameData, into the room again
        // The coins were 10 when the slot was made. AddCoin(5) raised them to 15, and loading the
        // slot brings back 10 along with the Right facing from before the Rotate.
        Assert.Equal(10, PlayerDatas.Instance.Coin);
        Assert.Equal("x10", GUIGroup.Instance.HUD.CoinValue.text);
        Assert.Equal(Directions.Right, Singleton<Navigation>.Instance.CurrentDirection);
        Assert.False(panel.gameObject.activeSelf);
        Assert.NotNull(GameController.Instance.CurrentScene);

        // The list is reopened for the delete. Afterwards both the pool string and the slot's own
        // key must be gone.
        GUIGroup.Instance.ShowSaveDataPanel();
        GameScene.Run(1f);
        Tap(200, 400);                                  // the row's DeleteGameData
        Assert.Equal(0, panel.ItemParent.childCount);
        Assert.Equal("", PlayerPrefs.GetString("SaveDataPoolKeys"));
        Assert.False(PlayerPrefs.HasKey(row.SaveKey));
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void AKeyWithTextIsFormattedAndOneWithoutGivesNothing()
    {
        StartSavedGame(SavedGame());
        Assert.Equal("Use 3 coins to see this hint?", Strings.LK_BUY_HINT.Format(3));
        Assert.Equal("+5", Localize.TryFormat("LK_COIN_COUNT", 5));
        // For a key with no text, Format gives an empty string while TryFormat gives null, so a
        // caller can tell a missing key from an empty one.
        Assert.Equal("", "LK_RN_ROOM_X".Format());
        Assert.Null(Localize.TryFormat("LK_RN_ROOM_X"));
        // A row whose last field ends in a stray quote is read, the quote dropped.
        Assert.Equal(new List<string> { "LK_X", "5" }, new CsvReader(new System.Text.StringBuilder("LK_X,5\"\r\nLK_Y,6")).ReadRow());

        // After four seconds the room name is still up and input is locked. Four more seconds hide
        // it and unlock the game.
        Tap(0, -200, 4f);                               // Continue: room_f's name shows a second after it loads
        Assert.True(GUIGroup.Instance.Title.gameObject.activeSelf);
        Assert.Equal("Front room", GUIGroup.Instance.Title.Title.text);
        Assert.True(GameController.Instance.IsLock);
        GameScene.Run(4f);
        Assert.False(GUIGroup.Instance.Title.gameObject.activeSelf);
        Assert.False(GameController.Instance.IsLock);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void AWatchedMovieCountsDownInTheShopAndHealsAfterTheInterval()
    {
        StartSavedGame(SavedGame());
        Continue();
        ShopPanel shop = GUIGroup.Instance.Shop;
        // The movie uses up the one allowed watch, so movieCount drops to 0 and the coins rise
        // above the first run's 10.
        Tap(-280, 580, 1f);                             // HUD: the movie; the ad finishes and uses the count up
        Assert.Equal(0, GameController.Instance.movieCount);
        Assert.True(PlayerDatas.Instance.Coin > 10);
        Assert.Equal("x" + PlayerDatas.Instance.Coin, GUIGroup.Instance.HUD.CoinValue.text);
        Tap(140, -580);                                 // HUD: Shop
        Assert.Equal("x" + PlayerDatas.Instance.Coin, shop.CoinLabel.text);
        // The interval starts at thirty minutes. Time passed since the tap may already show up to
        // ten seconds less.
        Assert.Matches("^(30:00|29:5[0-9])$", shop.TimeText.text);
        Assert.False(shop.MovieButton.activeSelf);

        // The stored heal time drops fractions of a second, so it sits 124.5 to 125.5 seconds
        // ahead, which shows as 02:04 or 02:05.
        PlayerPrefs.SetString("IntervalHealDate", DateTime.Now.AddSeconds(125.5).ToString("yyyyMMddHHmmss"));
        GameScene.Run(0.1f);
        Assert.Matches("^02:0[45]$", shop.TimeText.text);

        // A heal time one second in the past ends the interval: the movie button comes back and
        // the count, in memory and saved, is 1.
        PlayerPrefs.SetString("IntervalHealDate", DateTime.Now.AddSeconds(-1).ToString("yyyyMMddHHmmss"));
        GameScene.Run(0.1f);
        Assert.False(shop.TimeText.gameObject.activeSelf);
        Assert.True(shop.MovieButton.activeSelf);
        Assert.Equal(1, GameController.Instance.movieCount);
        Assert.Equal(1, Persistence.GetValue<int>(SaveKeys.MovieCount));

        // The reward SDK's statuses: only a finished movie is reported to the Android side.
        Predicate<string> completed = m => m.EndsWith(".onMovieCompleted()");
        // All four statuses are sent, but the log gains only one completion line.
        int count = Debug.Messages.FindAll(completed).Count;
        foreach (var status in new[] { ADF_MovieStatus.PREPARE_SUCCESS, ADF_MovieStatus.START, ADF_MovieStatus.CLOSE, ADF_MovieStatus.FINISH })
            Singleton<AdvertisementManager>.Instance.MovieRewardCallback(new ArrayList { status, "app", "key" });
        Assert.Equal(count + 1, Debug.Messages.FindAll(completed).Count);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void MusicFadedOutPlaysAgainWhenAskedForAndAnUntimedLoopLoopsAShortSound()
    {
        StartSavedGame(SavedGame());
        SoundManager sound = GameManager.Sound;
        Assert.Equal("bgm_title", sound.BGMPlayer.clip.name);
        // After the two-second fade plus half a second, the fade is over. Asking for the same
        // track again must bring the volume back to 1.
        sound.StopBGM(2f);                              // as Continue and New Game fade it
        GameScene.Run(2.5f);
        sound.PlayBGM(Musics.bgm_title);
        GameScene.Run(0.5f);
        Assert.Equal(1f, sound.BGMPlayer.volume);

        sound.mSoundList[Sounds.se_ashioto].Sound = AudioClip.Create("se_ashioto", 22050, 1, 44100, false);
        sound.PlayLoopSE(Sounds.se_ashioto);              // footsteps, half a second long
        GameScene.Run(2f);
        Assert.True(sound.LoopSEPlayer.isPlaying);
        Assert.Empty(GameScene.Errors());
    }

    /// <summary>
    /// Counts how many presents the service delivers. Present is named to the service as a string
    /// through Method.
    /// </summary>
    class PresentReceiver : MonoBehaviour { public int Count; void Present() { Count++; } }

    [Fact]
    public void TheLoginStreakStartsAgainAfterAMissedDayAndOutlivesARestart()
    {
        StartSavedGame(SavedGame());
        var receiver = new GameObject("Receiver").AddComponent<PresentReceiver>();
        // Each login uses a fresh service with a fixed TestDate, so the streak has to be kept
        // outside the service object.
        DailyPresentService Login(string day)
        {
            var service = new DailyPresentService { TestDate = day, Receiver = receiver.gameObject, Method = "Present" };
            service.GetDailyPresent();
            return service;
        }
        Login("2026/12/01");
        Login("2026/12/02");                            // a present for the second day
        // The 3rd is skipped, so the 4th gives a streak of 2, not 3. The 5th then makes it 3. Four
        // logins deliver three presents.
        Assert.Equal(2, Login("2026/12/04").ContinuousLoginDays);   // a day missed: the count starts again
        Assert.Equal(3, Login("2026/12/05").ContinuousLoginDays);
        Assert.Equal(3, receiver.Count);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void TheCoinCountIsSavedMaskedAndReadBack()
    {
        string prefs = SavedGame();
        StartSavedGame(prefs);
        Assert.Equal(10, PlayerDatas.Instance.Coin);   // a first run's coins
        PlayerDatas.Instance.AddCoin(25);
        // Ten coins plus 25 make 35, yet the saved string is not the plain number.
        Assert.NotEqual("35", PlayerPrefs.GetString("CoinCount"));

        StartSavedGame(prefs);
        Assert.Equal(35, PlayerDatas.Instance.Coin);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void StartingANewGameAsksFirstAndGoesOnOnlyOnYes()
    {
        // A saved CurrentX of 7 shows whether the new game kept or reset the position.
        StartSavedGame(SavedGame(() => PlayerPrefs.SetInt("CurrentX", 7)));
        Transform dialogs = GUIGroup.Instance.DialogParent;
        // With Continue on the title, GameStart sits lower, at -270, than the -200 it takes when
        // Continue is hidden.
        Tap(0, -270);                                   // title: GameStart
        MessageDialog dialog = dialogs.GetComponentInChildren<MessageDialog>();
        Assert.Equal("Start a new game? Your current progress will be lost.", dialog.Text.text);
        Assert.Equal("Yes", dialog.Yes.GetComponent<tk2dTextMesh>().text);
        Assert.Equal("No", dialog.No.GetComponent<tk2dTextMesh>().text);

        // No only closes the dialog. The title stays, no opening plays and the saved position is
        // untouched.
        Tap(150, -100, 3f);                             // No
        Assert.Equal(0, dialogs.childCount);
        Assert.True(GUIGroup.Instance.Startup.gameObject.activeSelf);
        Assert.Null(GameScene.Find<OpeningPanel>());
        Assert.Equal(7, Singleton<Navigation>.Instance.CurrentX);

        Tap(0, -270);
        // Yes closes the dialog and the title, plays the opening, and resets CurrentX to the new
        // game's 10.
        Tap(-150, -100, 4f);                            // Yes
        Assert.Equal(0, dialogs.childCount);
        Assert.False(GUIGroup.Instance.Startup.gameObject.activeSelf);
        Assert.NotNull(GameScene.Find<OpeningPanel>());
        Assert.Equal(10, Singleton<Navigation>.Instance.CurrentX);
        Assert.Empty(GameScene.Errors());
    }
}
