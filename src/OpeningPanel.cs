/*
 * Runs the opening sequence. Awake makes the fade overlay opaque, anchors it to the UI camera and
 * offers Skip only after at least one clear. Once shown, it either jumps straight to Navigation's
 * saved scene (IsAutoJump) or plays the Steps in order. The steps call GoNext to advance, and Skip
 * stops every coroutine and jumps to the saved scene.
 */
using UnityEngine;
using System.Collections;

public class OpeningPanel : Panel
{
    public GameObject ScrollContent;

    public tk2dSprite Logo;
    public tk2dBaseSprite Fade;
    public tk2dTextMesh DataText;

    public OpeningStep[] Steps;
    public int CurrentStep;

    public GameObject SkipButton;

    public bool IsAutoJump;

    void Awake()
    {
        Fade.gameObject.SetActive(true);
        Fade.color = new Color(Fade.color.r, Fade.color.g, Fade.color.b, 1);

        var dr = GetComponentInChildren<tk2dCameraAnchor>();
        dr.AnchorCamera = GameManager.Display.UICamera;

        //Skip
        SkipButton.SetActive(false);
        if (PlayerDatas.Instance.GameClearedCount > 0)
        {
            SkipButton.SetActive(true);
        }
    }

    protected override void OnEscape()
    {
    }

    protected override void OnPanelShowed()
    {
        base.OnPanelShowed();

        StartCoroutine(StartOpeningCoroutine());
    }

    /// <summary>
    /// Reruns the opening coroutine, which hides every step again and replays the current step from
    /// its fade-in.
    /// </summary>
    void OnScrollCompleted()
    {
        StartCoroutine(StartOpeningCoroutine());
    }

    IEnumerator StartOpeningCoroutine()
    {
        // This branch never yields, so the coroutine ends at once and the work happens in the fade
        // callback. Moving the panel 100000 units back takes it out of view before Destroy takes
        // effect at the end of the frame.
        if (IsAutoJump)
        {
            Singleton<GUIGroup>.Instance.Fade(() =>
            {
                transform.position = Vector3.back * 100000;
                GameController.Instance.GoToSceneQuick(Singleton<Navigation>.Instance.CurrentScene, Singleton<Navigation>.Instance.CurrentSource);
                Destroy(gameObject);
                PlayerDatas.Instance.IsHasGameData = true;
                GameController.Instance.UnLock();
            });
        }
        else
        {
            //init
            foreach (var item in Steps)
            {
                item.Opening = this;
                item.gameObject.SetActive(false);
            }

            Steps[CurrentStep].gameObject.SetActive(true);
            Fade.color = new Color(Fade.color.r, Fade.color.g, Fade.color.b, 1);
            Fade.ColorTo(new Color(0, 0, 0, 0), 2f);

            // Four seconds covers the 2 s fade-in with a 2 s pause before the step starts.
            yield return new WaitForSeconds(4f);
            Steps[CurrentStep].OnStart();
        }
    }

    /// <summary>
    /// OnColorChange and OnFadeColorChange replace only the alpha and keep the existing RGB.
    /// </summary>
    void OnColorChange(float a)
    {
        Logo.color = new Color(Logo.color.r, Logo.color.g, Logo.color.b, a);
    }
    void OnFadeColorChange(float a)
    {
        Fade.color = new Color(Fade.color.r, Fade.color.g, Fade.color.b, a);
    }

    /// <summary>
    /// On the last step this does nothing: with 3 steps and CurrentStep 2, 2 + 1 &gt;= 3 returns.
    /// </summary>
    public void GoNext()
    {
        if (CurrentStep + 1 >= Steps.Length)
            return;
        StartCoroutine(GoNextCoroutine());
    }



    public IEnumerator GoNextCoroutine()
    {
        Fade.ColorTo(new Color(0, 0, 0, 0), new Color(0, 0, 0, 1), 1f);

        yield return new WaitForSeconds(1.5f);

        // The post-increment hides the old step and then shows the next one, while the screen is
        // fully black.
        Steps[CurrentStep++].gameObject.SetActive(false);
        Steps[CurrentStep].gameObject.SetActive(true);
        Fade.ColorTo(new Color(0, 0, 0, 1), new Color(0, 0, 0, 0), 1f);

        yield return new WaitForSeconds(1.5f);
        Steps[CurrentStep].OnStart();
    }


    #region Click
    public void Skip()
    {
        foreach (var item in Steps)
        {
            item.StopAllCoroutines();
        }

        StopAllCoroutines();

        Singleton<GUIGroup>.Instance.Fade(() =>
        {
            GameManager.Sound.StopBGM();
            transform.position = Vector3.back * 100000;
            GameController.Instance.GoToSceneQuick(Singleton<Navigation>.Instance.CurrentScene, Singleton<Navigation>.Instance.CurrentSource);
            Destroy(gameObject);
            PlayerDatas.Instance.IsHasGameData = true;
        });
    }
    #endregion
}
