/*
 * Starts the game from chosen saved prefs and checks what the first frames and seconds show. On a
 * first run that is the attention panel and then the opening; with saved data it is the title
 * panel's completion rate and mark count, the one-time clear notice and the title's links and
 * hidden entry. Prefs are written to a fresh file before Start, and one test starts twice on the
 * same file to see what the first run saved.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstRunShowsTheAttentionPanelThenTheOpeningAfterTwentySeconds()
    {
        // No prefs path is given, so Start uses a new empty file: with no game data, the game
        // opens on the attention panel and keeps the title hidden.
        GameScene.Start();

        AttentionPanel attention = GameScene.Find<AttentionPanel>();
        Assert.NotNull(attention);
        Assert.Equal(PanelBase.PanelStatus.Showed, attention.Status);
        Assert.Null(GameScene.Find<OpeningPanel>());
        Assert.False(GUIGroup.Instance.Startup.gameObject.activeSelf);

        // 19 s falls short of the point where the attention panel gives way, and the further 1.5 s
        // passes it.
        GameScene.Run(19f);
        Assert.Null(GameScene.Find<OpeningPanel>());

        GameScene.Run(1.5f);
        // == treats the destroyed attention panel as null; the opening is shown as a direct child
        // of the GUIGroup.
        Assert.True(attention == null);
        OpeningPanel opening = GameScene.Find<OpeningPanel>();
        Assert.NotNull(opening);
        Assert.Equal(PanelBase.PanelStatus.Showed, opening.Status);
        Assert.Same(GUIGroup.Instance.transform, opening.transform.parent);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void SavedGameShowsTheTitlePanelWithCompletionRateAndMarkCount()
    {
        string prefs = GameScene.NewPrefs(() =>
        {
            PlayerPrefs.SetInt("IsHasGameData", 1);
            // Marks saved at 2 and at 4 both count, which gives 2 of 10.
            PlayerPrefs.SetInt("love_mark_01", 2);
            PlayerPrefs.SetInt("love_mark_02", 4);
            // Thirteen coin clears and three bad endings, all at status 2, form the saved progress
            // that the title reports as 25%.
            for (int i = 1; i <= 13; i++) PlayerPrefs.SetInt("clear_coin_" + i.ToString("D2"), 2);
            for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("clear_bad_end" + i, 2);
        });

        GameScene.Start(prefs);
        GameScene.Run(1f);

        StartupPanel title = GUIGroup.Instance.Startup;
        Assert.True(title.gameObject.activeInHierarchy);
        Assert.Equal(PanelBase.PanelStatus.Showed, title.Status);
        Assert.Equal("Completion: 25%", title.CurrentCompleteRate.text);
        Assert.Equal("2/10", title.CurrentMarkCount.text);
        Assert.Null(GameScene.Find<AttentionPanel>());
        Assert.False(GUIGroup.Instance.HUD.gameObject.activeSelf);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void AfterTheFirstClearTheTitleShowsItsNoticeOnce()
    {
        string prefs = GameScene.NewPrefs(() =>
        {
            PlayerPrefs.SetInt("IsHasGameData", 1);
            PlayerPrefs.SetInt("GameClearedCount", 1);
        });
        GameScene.Start(prefs);
        GameScene.Run(1f);
        Transform dialogs = GUIGroup.Instance.DialogParent;
        MessageDialog dialog = dialogs.GetComponentInChildren<MessageDialog>();
        Assert.Equal("You have cleared the game.", dialog.Text.text);
        // Dismissing the notice has to be recorded in the prefs file, because the second Start on
        // the same file must show no dialog.
        GameScene.Tap(0, -100);                         // OK
        Assert.Equal(0, dialogs.childCount);

        GameScene.Start(prefs);
        GameScene.Run(1f);
        Assert.Equal(0, GUIGroup.Instance.DialogParent.childCount);
        Assert.Empty(GameScene.Errors());
    }

    [Fact]
    public void TheTitleLinksOpenTheirPagesAndTheHiddenEntryOpensTheSaveSlotsOnTheEleventhTap()
    {
        GameScene.Start(GameScene.NewPrefs(() => PlayerPrefs.SetInt("IsHasGameData", 1)));
        GameScene.Run(1f);
        // The links are checked through the log lines that the engine and the Android bridge write
        // instead of opening a page.
        GameScene.Tap(-100, -550);                      // the first link
        Assert.Contains("Log: Application.OpenURL https://play.google.com/store/apps/details?id=com.example.horror", Debug.Messages);
        GameScene.Tap(-200, -450);                      // Review: the store page, through the Android side
        Assert.Contains(Debug.Messages, m => m.Contains(".shareToStore(Review, Would you like to review this game?)"));

        // Ten quick taps on the hidden spot, 0.1 s apart, leave the save slots closed; the
        // eleventh tap opens them.
        for (int i = 0; i < 10; i++) GameScene.Tap(-300, 580, 0.1f);
        Assert.False(GUIGroup.Instance.SaveData.gameObject.activeSelf);
        GameScene.Tap(-300, 580);
        Assert.True(GUIGroup.Instance.SaveData.gameObject.activeInHierarchy);
        Assert.Empty(GameScene.Errors());
    }
}
