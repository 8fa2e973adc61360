/*
 * Plays an ending roll chosen by number: 0 to 5 are bad endings, 6 is a text-only bad ending, 7 is
 * the good ending and 8 the secret ending. Each choice sets the scroll text, the ending art, a
 * clear flag at status 2 and the looping track. The text then scrolls up at a fixed speed, and
 * reaching the top unlocks the game controller. GoTitle fades out, destroys the panel, records the
 * clear and returns to the startup panel.
 */
using UnityEngine;
using System;
using System.Collections;

public class EndingPanel : Panel
{

    public tk2dTextMesh ScrollText;
    public tk2dTextMesh CompleteRate;
    public GameObject ScrollArea;
    public tk2dTextMesh ButtonText;
    public Button BackButton;
    public AudioSource BGMPlayer;

    public GameObject badend_1;
    public GameObject badend_2;
    public GameObject goodend_1;
    public GameObject goodend_2;
    public GameObject secret_1;
    public GameObject secret_2;

    /// <summary>
    /// Left empty, so escape never closes the ending.
    /// </summary>
    protected override void OnEscape()
    {

    }

    public void Show(int number)
    {

        // Points the back button at GoTitle and clears the scene before the roll starts.
        BackButton.Method = "GoTitle";

        GameController.Instance.SceneParent.Clear();


        Singleton<GUIGroup>.Instance.Detail.Hide();
        ButtonText.text = Strings.LK_TITLE.Format();

        GameManager.Sound.StopBGM();
        GameManager.Sound.StopSE();

        // All art starts hidden; each branch turns on only its own objects. A number outside 0 to
        // 8 matches no branch, so no flag is set, the text is left unchanged and the bad-ending
        // track plays.
        badend_1.SetActive(false);
        badend_2.SetActive(false);
        goodend_1.SetActive(false);
        goodend_2.SetActive(false);
        secret_1.SetActive(false);
        secret_2.SetActive(false);

        string bgm = Musics.bgm_badending.ToString();

        if (number == 0)
        {
            ScrollText.text = Strings.LK_BADENDROLL0.Format();
            badend_1.SetActive(true);
            FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_bad_end0, 2, true, true);
        }
        else if (number >= 1 && number <= 5)
        {
            // Endings 1 to 5 share one art object, and each number builds its own text key.
            ScrollText.text = ("LK_BADENDROLL" + number).Format();
            badend_2.SetActive(true);

            switch (number)
            {
                case 1:
                    FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_bad_end1, 2, true, true);
                    break;
                case 2:
                    FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_bad_end2, 2, true, true);
                    break;
                case 3:
                    FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_bad_end3, 2, true, true);
                    break;
                case 4:
                    FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_bad_end4, 2, true, true);
                    break;
                case 5:
                    FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_bad_end5, 2, true, true);
                    break;
            }
        }
        else if (number == 6)
        {
            ScrollText.text = Strings.LK_BADENDROLL6.Format();
            FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_bad_end6, 2, true, true);
        }
        else if (number == 7)
        {
            ScrollText.text = Strings.LK_GOODENDROLL.Format();
            goodend_1.SetActive(true);
            goodend_2.SetActive(true);
            // Runs on the GameManager instance, so the delayed fade depends on that object, not on
            // this panel.
            Singleton<GameManager>.Instance.StartCoroutine(GoodCoroutine());

            bgm = Musics.bgm_ending.ToString();
            FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_good_end, 2, true, true);
        }
        else if (number == 8)
        {
            ScrollText.text = Strings.LK_SECLETENDROLL.Format();
            goodend_1.SetActive(true);
            goodend_2.SetActive(true);
            secret_1.SetActive(true);
            secret_2.SetActive(true);
            Singleton<GameManager>.Instance.StartCoroutine(SecretCoroutine());

            bgm = Musics.bgm_ending.ToString();
            FlagManager.Instance.SetFlagStatus(ECEventFlags.clear_secret_end, 2, true, true);
        }

        // Starts the text block below view by its own height plus 800. At speed 50, a 1200-unit
        // text travels 2000 units in 40 s.
        ScrollArea.transform.SetLocalY(-ScrollText.GetEstimatedMeshBoundsForString(ScrollText.text).size.y - 800);

        // The track plays through this panel's own AudioSource and only when music is enabled; the
        // shared BGM and SE were stopped above.
        if (PlayerDatas.Instance.IsEnableMusic)
        {
            BGMPlayer.clip = (AudioClip)Resources.Load("bgm/" + bgm);
            BGMPlayer.loop = true;
            BGMPlayer.Play();
        }


        iTween.MoveTo(ScrollArea, iTween.Hash(
            "y", 0
            , "islocal", true
            , "speed", 50
            , "easetype"
            , iTween.EaseType.linear
            , "oncomplete", "OnScrollCompleted"
            , "oncompletetarget"
            , gameObject));

        CompleteRate.text = Strings.LK_COMPLETED_RATE.Format(GameController.Instance.GetCompleteRate());

        base.Show();
    }

    IEnumerator GoodCoroutine()
    {
        yield return new WaitForSeconds(10);
        goodend_1.GetComponent<MeshRenderer>().ColorTo("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0), 3);
    }

    IEnumerator SecretCoroutine()
    {
        yield return new WaitForSeconds(10);
        // Fades at 10 s, 30 s and 42 s after the secret ending starts, each over 3 s.
        goodend_1.GetComponent<MeshRenderer>().ColorTo("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0), 3);
        yield return new WaitForSeconds(20);
        goodend_2.GetComponent<MeshRenderer>().ColorTo("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0), 3);
        yield return new WaitForSeconds(12);
        secret_1.GetComponent<MeshRenderer>().ColorTo("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0), 3);
    }


    void OnScrollCompleted()
    {
        GameController.Instance.UnLock();
    }

    public void GoTitle()
    {
        // The track stops at once, and the rest waits for the fade callback.
        BGMPlayer.Stop();

        Singleton<GUIGroup>.Instance.Fade(() =>
            {
                Destroy(gameObject);

                // The clear count and the cleared flag are updated only when leaving through this
                // path, and the startup panel is set to show a review prompt.
                PlayerDatas.Instance.GameClearedCount++;
                PlayerDatas.Instance.IsGameCleared = true;

                Singleton<GUIGroup>.Instance.Startup.IsShowReview = true;

                Singleton<GUIGroup>.Instance.ShowStartupPanel();
            });

    }

    /// <summary>
    /// Both methods open a fixed external store URL.
    /// </summary>
    public void GoJusou1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.horror");
    }

    public void GoJusou2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.horror2");

    }

    public void Share()
    {
        // Shares a clear message with the completion rate and the bundled "share_image" texture as
        // base64 JPEG.
        ShareService.Instance.ShowShareView(
            Strings.LK_SHARE_MESSAGE_CLEAR.Format(GameController.Instance.GetCompleteRate()),
            Convert.ToBase64String(Resources.Load<Texture2D>("share_image").EncodeToJPG()));
    }
}
