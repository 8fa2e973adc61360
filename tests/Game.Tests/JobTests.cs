using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class JobTests
{
    /// <summary>
    /// World coordinates put the screen's centre at (0, 0), and GameScene.Tap adds (360, 640) to
    /// reach the screen point, so the detail's Hide at (300, 560) is pressed at screen point (660,
    /// 1200).
    /// </summary>
    static void Tap(float x, float y, float seconds = 0.5f) { GameScene.Tap(x, y, seconds); }

    /// <summary>
    /// Holds the key for 0.2 s so that at least one frame sees it down, and releases it before the
    /// 0.5 s wait so that a later Escape starts from a released key.
    /// </summary>
    static void Escape()
    {
        InputDriver.PressKey(KeyCode.Escape);
        GameScene.Run(0.2f);
        InputDriver.ReleaseKey(KeyCode.Escape);
        GameScene.Run(0.5f);
    }

    [Fact]
    public void ANewHintShowsTheBadgeAndIsReadFromTheHintList()
    {
        // hint_01 starts saved at status 2, the same status the trigger below gives hint_03, so
        // the list opens with two new hints.
        GameScene.PlaySavedGame(() => PlayerPrefs.SetInt("hint_01", 2));
        // The detail takes its text from the hint's _CONTENT string, so the check after opening
        // hint_03 tests that lookup.
        GameString.SetString("LK_HINT_03_CONTENT", SystemLanguage.English, "Look under the desk.");
        HUDPanel hud = GUIGroup.Instance.HUD;
        // hint_01's saved status alone leaves the badge off; only the flag change below turns it
        // on.
        Assert.False(hud.NewHintIcon.activeSelf);
        FlagManager.Instance.SetFlagStatus("hint_03", 2, true);   // as a trigger makes a hint new
        Assert.True(hud.NewHintIcon.activeSelf);

        HintPanel hints = GUIGroup.Instance.Hint;
        Tap(0, -580);                                   // HUD: Hint
        Assert.True(hints.gameObject.activeInHierarchy);
        Assert.Equal(2, hints.HintParent.childCount);   // hint_01 and hint_03
        Assert.False(hud.NewHintIcon.activeSelf);
        // Opening the list marks every listed hint as read (status 4) in FlagManager and in the
        // saved prefs, and it clears the badge.
        Assert.Equal(4, FlagManager.Instance.GetFlagStatus("hint_03"));
        Assert.Equal(4, PlayerPrefs.GetInt("hint_01"));

        // The detail is pushed onto the list's stack so that its Hide returns to the list; the
        // second open below checks that one push serves repeated opens.
        hints.Push(hints.Detail);                       // the list holds the detail it opens
        Tap(0, 300);                                    // the second row: hint_03
        Assert.True(hints.Detail.gameObject.activeInHierarchy);
        Assert.Equal("Look under the desk.", hints.Detail.Content.text);

        Tap(300, 560);                                  // the detail's Hide
        Assert.False(hints.Detail.gameObject.activeSelf);
        Assert.True(hints.gameObject.activeSelf);
        // Opening and hiding the detail again with no new push must leave the list on top, so the
        // Escape after it closes the list itself.
        Tap(0, 300);                                    // opened again without a new push, and hidden
        Tap(300, 560);
        Assert.False(hints.Detail.gameObject.activeSelf);
        Escape();
        Assert.False(hints.gameObject.activeSelf);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void AnObtainedScrapNoteIsListedAndReadInTheDetail()
    {
        // Only memo 2 is saved as found; memo 1 has no entry and is listed under the placeholder
        // title.
        GameScene.PlaySavedGame(() => PlayerPrefs.SetInt("LK_SCRAP_MEMO2", (int)ECEventStatus.Start));   // as ECScrapEvent leaves it
        GameString.SetString("LK_SCRAP_MEMO2_TITLE", SystemLanguage.English, "Memo 2");
        GameString.SetString("LK_SCRAP_MEMO2_CONTENT", SystemLanguage.English, "The code is 0429.");

        ScrapPanel scraps = GUIGroup.Instance.Scrap;
        Tap(280, -580);                                 // HUD: Scrap
        Assert.True(scraps.gameObject.activeInHierarchy);
        // The rows are children of ItemParent in note order, so child 0 is memo 1 and child 1 is
        // memo 2.
        ScrapItem memo1 = scraps.ItemParent.GetChild(0).GetComponent<ScrapItem>();
        ScrapItem memo2 = scraps.ItemParent.GetChild(1).GetComponent<ScrapItem>();
        Assert.Equal("???", memo1.Title.text);
        Assert.Equal("Memo 2", memo2.Title.text);

        Tap(0, 400);                                    // a note not yet found does not open
        ScrapDetailPanel detail = GUIGroup.Instance.ScrapDetail;
        Assert.False(detail.gameObject.activeSelf);
        Tap(0, 300);                                    // memo 2
        Assert.True(detail.gameObject.activeInHierarchy);
        Assert.Equal("Memo 2", detail.Title.text);
        // The detail builds its body as ScrapContent children of ContentParent, so the text is
        // read from the first of them.
        Assert.Equal("The code is 0429.", detail.ContentParent.GetComponentInChildren<ScrapContent>().Content.text);

        Tap(300, 560);                                  // the detail's Hide
        Assert.False(detail.gameObject.activeSelf);
        Assert.True(scraps.gameObject.activeSelf);
        // Escape, sent once the detail is hidden, closes the scrap list itself.
        Escape();
        Assert.False(scraps.gameObject.activeSelf);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void DismantlingTheChocolateInTheBagGivesItsPartAndSetsTheStoryFlag()
    {
        // The bag is restored in order from the comma-separated ItemControllerItems pref.
        GameScene.PlaySavedGame(() => PlayerPrefs.SetString("ItemControllerItems", "item_tape,item_choco1"));
        BagPanel bag = GUIGroup.Instance.Bag;
        Tap(-280, -580);                                // HUD: Bag
        Assert.Equal(2, bag.Items.Count);
        Tap(-120, 300);                                 // the second item, item_choco1 (the page starts top left)
        Assert.Equal("item_choco1", Assert.Single(bag.Selected).Name);

        Tap(200, -400);                                 // Dismantle
        // Dismantling puts item_choco2 in item_choco1's own slot, so item_tape stays first. It
        // also writes the new list back to the pref, sets choko_splited to 1 in both the flags and
        // the prefs, gives clear_item_choco2 status 2 and moves the selection to the new item.
        Assert.Equal(1, FlagManager.Instance.GetFlagStatus("choko_splited"));
        Assert.Equal(1, PlayerPrefs.GetInt("choko_splited"));
        Assert.Equal(new List<string> { "item_tape", "item_choco2" }, Singleton<ItemManager>.Instance.CurrentItems);
        Assert.Equal("item_tape,item_choco2", PlayerPrefs.GetString("ItemControllerItems"));
        Assert.Equal(2, FlagManager.Instance.GetFlagStatus("clear_item_choco2"));
        Assert.Equal("item_choco2", Assert.Single(bag.Selected).Name);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void TheSettingsCopyrightOpensTheDeveloperPage()
    {
        GameScene.PlaySavedGame();
        Tap(300, 580);                                  // HUD: Setting
        Assert.True(GUIGroup.Instance.Setting.gameObject.activeInHierarchy);
        Tap(0, -200);                                   // Copyright
        // The only sign that a page opens is the engine's log line for Application.OpenURL, so the
        // test looks for that line.
        Assert.Contains("Log: Application.OpenURL http://www.developer.example", Debug.Messages);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void APanelsAnimationsEndShownOrHiddenWhateverChannelIsLongest()
    {
        GameScene.PlaySavedGame();
        var setting = GUIGroup.Instance.Setting;
        // Background and Foreground are set to existing children so that the animations have
        // objects to move.
        setting.Background = setting.transform.Find("Back").gameObject;
        setting.Foreground = setting.transform.Find("Copyright").gameObject;
        // Builds a PanelAnimation with one parameter set for each layer; a null set leaves that
        // layer out of the animation.
        PanelAnimation Animation(PanelAnimationParameters back, PanelAnimationParameters fore)
        {
            var animation = ScriptableObject.CreateInstance<PanelAnimation>();
            animation.Background = back;
            animation.Foreground = fore;
            return animation;
        }
        // The background alone slides up from below; the foreground's longest channel (color) is off.
        setting.ShowAnimation = Animation(new PanelAnimationParameters { EnableMove = true, MoveFrom = new Vector3(0, -1280, 1), MoveTo = new Vector3(0, 0, 1), MoveTime = 0.2f }, null);
        // The hide moves only the foreground, in 0.2 s, and its ColorTime of 1 s is set while
        // colour is not enabled. The 1.5 s wait below covers either length, and the panel must
        // still end Hided and inactive.
        setting.HideAnimation = Animation(null, new PanelAnimationParameters { EnableMove = true, MoveFrom = new Vector3(0, -200, 0), MoveTo = new Vector3(0, -1280, 0), MoveTime = 0.2f, ColorTime = 1f });
        Tap(300, 580);                                  // HUD: Setting
        Assert.Equal(PanelBase.PanelStatus.Showed, setting.Status);
        // The background ends at MoveTo, including its z of 1.
        Assert.Equal(new Vector3(0, 0, 1), setting.Background.transform.localPosition);
        Tap(300, 560, 1.5f);                            // Hide
        Assert.Equal(PanelBase.PanelStatus.Hided, setting.Status);
        Assert.False(setting.gameObject.activeSelf);
        // The show now moves only the foreground and carries a 1 s RotationTime while rotation is
        // not enabled, which tests the same case on the show path.
        setting.ShowAnimation = Animation(null, new PanelAnimationParameters { EnableMove = true, MoveFrom = new Vector3(0, -1280, 0), MoveTo = new Vector3(0, -200, 0), MoveTime = 0.2f, RotationTime = 1f });
        Tap(300, 580, 1.5f);
        Assert.Equal(PanelBase.PanelStatus.Showed, setting.Status);
        Tap(0, -200);                                   // Copyright
        Assert.Contains("Log: Application.OpenURL http://www.developer.example", Debug.Messages);
        Assert.Empty(GameScene.Errors());
    }
}
