/*
 * A lazily created wrapper that forwards sign-in state, leaderboards, score submission and
 * achievements to static methods of one Android Java class. Each public member calls a private
 * Partial counterpart. That counterpart invokes the Java method by name through
 * AndroidJavaClass.CallStatic. Nothing is cached, so IsSignedIn asks the Java side on every read.
 */
using UnityEngine;

public class PlayerServices
{
    private static PlayerServices m_instance;
    /// <summary>
    /// The static initializer creates this before the class is first used. The Java method names
    /// passed to CallStatic must match that class exactly.
    /// </summary>
    static AndroidJavaClass androidNative = new AndroidJavaClass("jp.edges.skeleton.services.social.PlayerServices");

    public static PlayerServices Instance
    {
        get
        {
            // The first read creates the instance; later reads return the same one.
            if (m_instance == null)
                m_instance = new PlayerServices();
            return m_instance;
        }
    }

    public void SignIn()
    {
    }


    /// <summary>
    /// ゲームセンターにログインしているかどうかを取得します。
    /// </summary>
    public bool IsSignedIn
    {
        get
        {
            return PartialIsSignedIn;
        }
    }

    public void SignOut()
    {
        PartialSignOut();
    }

    /// <summary>
    /// ゲームセンターの全スコア情報一覧画面を表示させます。
    /// </summary>
    public void ShowLeaderboard()
    {
        PartialShowLeaderboard();
    }

    /// <summary>
    /// ゲームセンターの指定したスコア情報一覧画面を表示させます。
    /// </summary>
    /// <param name="leaderboard_id">スコア情報一覧ID</param>
    public void ShowLeaderboard(string leaderboard_id)
    {
        PartialShowLeaderboard(leaderboard_id);
    }

    /// <summary>
    /// ゲームセンターにスコアを送信します。
    /// </summary>
    /// <param name="leaderboard_id">ランキングID</param>
    /// <param name="score">スコア</param>
    public void SubmitScore(string leaderboard_id, int score)
    {
        PartialSubmitScore(leaderboard_id, score);
    }

    /// <summary>
    /// ゲームセンター実績一覧画面を表示させます。
    /// </summary>
    public void ShowAchievements()
    {
        PartialShowAchievements();
    }

    /// <summary>
    /// 完了率に1(100%)を指定して実績解除を送信します。
    /// </summary>
    /// <param name="achievement_id">実績ID</param>
    public void UnlockAchievement(string achievement_id)
    {
        PartialUnlockAchievement(achievement_id);
    }

    /// <summary>
    /// ゲームセンターに実績完了率を送信します。
    /// 適切な範囲は、0%(0.0)～100%(1.0)です。
    /// </summary>
    /// <param name="achievement_id">実績ID</param>
    /// <param name="percentComplete">完了率</param>
    public void UnlockAchievement(string achievement_id, double percentComplete)
    {
        // percentComplete is passed on unchanged, with no clamping to the 0.0 to 1.0 range.
        PartialUnlockAchievement(achievement_id, percentComplete);
    }

    private bool PartialIsSignedIn
    {
        get
        {
            return androidNative.CallStatic<bool>("isSignedIn");
        }
    }

    void PartialSignIn()
    {
        androidNative.CallStatic("signIn");
    }

    void PartialSignOut()
    {
        androidNative.CallStatic("signOut");
    }

    void PartialShowLeaderboard()
    {
        androidNative.CallStatic("showLeaderboard");
    }

    void PartialShowLeaderboard(string leaderboard_id)
    {
        androidNative.CallStatic("showLeaderboard", leaderboard_id);
    }

    void PartialSubmitScore(string leaderboard_id, int score)
    {
        // The ID and score are passed as Java String and int arguments, in that order.
        androidNative.CallStatic("submitScore", leaderboard_id, score);
    }

    void PartialShowAchievements()
    {
        androidNative.CallStatic("showAchievements");
    }

    void PartialUnlockAchievement(string achievement_id)
    {
        androidNative.CallStatic("unlockAchievement", achievement_id);
    }

    void PartialUnlockAchievement(string achievement_id, double percentComplete)
    {
        // This uses the same Java name as the one-argument overload. The extra double argument
        // selects the Java overload that takes a completion value.
        androidNative.CallStatic("unlockAchievement", achievement_id, percentComplete);
    }
}
