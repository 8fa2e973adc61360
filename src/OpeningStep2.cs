/*
 * Runs the main opening narration. Start hides the logo and fade sprites and starts a long shake.
 * OnStart anchors the text to the UI camera and plays the lines LK_OPENING_A01 to A16, followed by
 * a yes/no dialog. Yes plays A17 to A19, shows the logo and moves to the current navigation scene.
 * No shows a bad-end line, fades to black and shows ending panel 0. Both branches destroy the
 * Opening object.
 */
using UnityEngine;
using System.Collections;

public class OpeningStep2 : OpeningStep
{
    public TextPanel Text;
    public new GameObject Background;
    public GameObject Shake;
    public tk2dBaseSprite Logo;
    public tk2dBaseSprite Fade;

    void Start()
    {
        // Both sprites start at alpha 0, which matches the starting colours of the later ColorTo
        // fades.
        Logo.color = new Color(1, 1, 1, 0);
        Fade.color = new Color(0, 0, 0, 0);

        // A time of 6000 with linear easing keeps the shake running across the whole narration.
        iTween.ShakePosition(
            Shake.gameObject,
            iTween.Hash(
                "amount",
                new Vector3(1.0f, 1.0f, 0),
                "time",
                6000,
                "easetype",
                iTween.EaseType.linear)
                );
    }

    public override void OnStart()
    {
        // Every camera anchor under the text panel is pointed at the UI camera before any line is
        // shown.
        var anchors = Text.GetComponentsInChildren<tk2dCameraAnchor>();
        foreach (var anchor in anchors)
        {
            anchor.AnchorCamera = GameManager.Display.UICamera;
        }

        StartCoroutine(OpeningCoroutine());
    }

    IEnumerator OpeningCoroutine()
    {
        // i runs from 1 to 16, and the D2 format makes keys LK_OPENING_A01 through LK_OPENING_A16.
        for (int i = 1; i < 17; ++i)
        {
            // When the sixth line begins, the background slides 300 units along x over 3 seconds.
            if (i == 6)
            {
                iTween.MoveAdd(
                    Background.gameObject,
                    iTween.Hash(
                        "x",
                        300,
                        "easetype",
                        iTween.EaseType.linear,
                        "time",
                        3)
                        );
            }

            string key = "LK_OPENING_A" + i.ToString("D2");
            // The value Text.Show returns is used as seconds to wait, plus a one-second pause
            // before the next line.
            yield return new WaitForSeconds(Text.Show(key, true) + 1.0f);
        }

        yield return new WaitForSeconds(2.0f);

        MessageDialog md = MessageDialog.Show(Localize.Format(Strings.LK_OPENING_POPUP), DialogButtons.YesNo);
        // The buttons' LocalizeLabel components are disabled before their text meshes are given
        // the opening-specific answers.
        md.Yes.GetComponentInChildren<LocalizeLabel>().enabled = false;
        md.No.GetComponentInChildren<LocalizeLabel>().enabled = false;
        var yes = md.Yes.GetComponentInChildren<tk2dTextMesh>();
        yes.text = Localize.Format(Strings.LK_OPENING_POPUP_YES);
        yes.scale = new Vector3(0.6f, 0.6f, 1);
        var no = md.No.GetComponentInChildren<tk2dTextMesh>();
        no.text = Localize.Format(Strings.LK_OPENING_POPUP_NO);
        no.scale = new Vector3(0.6f, 0.6f, 1);
        md.transform.SetLocalZ(-300.0f);
        // Only Yes continues the story. Any other button result runs the bad-end coroutine.
        md.Callback = (b) =>
            {
                if (b == DialogButtons.Yes)
                {
                    StartCoroutine(OpeningCoroutine2());
                }
                else //DialogButtons.No
                {
                    StartCoroutine(OpeningCoroutine3());
                }
            };
    }

    IEnumerator OpeningCoroutine2()
    {
        // Continues with keys A17 to A19.
        for (int i = 17; i < 20; ++i)
        {
            string key = "LK_OPENING_A" + i.ToString("D2");
            yield return new WaitForSeconds(Text.Show(key) + 1.0f);
        }

        yield return new WaitForSeconds(2.0f);

        // The overlay darkens to 0.8 black over two seconds. The logo then fades in to full
        // opacity.
        Fade.ColorTo(new Color(0, 0, 0, 0), new Color(0, 0, 0, 0.8f), 2.0f);

        yield return new WaitForSeconds(2.0f);

        Logo.ColorTo(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 2.0f);
        GameManager.Sound.PlaySE(Sounds.se_title);

        yield return new WaitForSeconds(5.0f);

        GameManager.Sound.StopBGM(3.0f);
        // Inside the GUI fade callback, this object moves far back, the navigation's current scene
        // and source are loaded, the opening is destroyed and game data is flagged as present.
        Singleton<GUIGroup>.Instance.Fade(
            () =>
        {
            transform.position = Vector3.back * 100000;
            GameController.Instance.GoToSceneQuick(Singleton<Navigation>.Instance.CurrentScene, Singleton<Navigation>.Instance.CurrentSource);
            Destroy(Opening.gameObject);
            PlayerDatas.Instance.IsHasGameData = true;
        });
    }

    IEnumerator OpeningCoroutine3()
    {
        // Waits only the returned duration, without the extra second used in the other loops.
        yield return new WaitForSeconds(Text.Show("LK_OPENING_BADEND01"));

        yield return new WaitForSeconds(2.0f);

        // Fades fully to black, whereas the Yes branch stops at 0.8.
        Fade.ColorTo(new Color(0, 0, 0, 0), new Color(0, 0, 0, 1), 2.0f);
        GameManager.Sound.StopBGM(3.0f);

        yield return new WaitForSeconds(5.0f);

        Singleton<GUIGroup>.Instance.ShowEndingPanel(0);
        Destroy(Opening.gameObject);
    }
}
