/*
 * Singleton hub for the game's UI. It holds the persistent panels and the prefabs for short-lived
 * dialogs, and opens them on request. It also tells other code whether UI is open or under the
 * pointer, and runs full-screen fades with a black sprite. Persistent panels are shown directly;
 * prefab dialogs are instantiated, parented, placed at a negative local z and shown. The Fade
 * chain fades to black in half of FadeTime. It runs the first callback as the fade-out begins
 * after the delay, and clears IsFadeing when the fade-out ends. IsFadeing also makes the pointer
 * checks report a hit.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GUIGroup : Singleton<GUIGroup>
{
    /// <summary>
    /// 淡入淡出要是的格式
    /// </summary>
    public tk2dBaseSprite FadeSprite;
    /// <summary>
    /// 是否進行淡入淡出
    /// </summary>
    public bool IsFadeing;
    /// <summary>
    /// 淡入或淡出所花的時間
    /// </summary>
    public float FadeTime;

    //各個UI的GameObject variables
    public StartupPanel Startup;
    public HUDPanel HUD;
    public BagPanel Bag;
    public TextPanel Text;
    public MapPanel Map;
    public ShopPanel Shop;
    public HintPanel Hint;
    public ScrapPanel Scrap;
    public ScrapDetailPanel ScrapDetail;
    public DetailPanel Detail;
    public SettingPanel Setting;
    public TitlePanel Title;
    public MarkPanel Mark;
    public SaveDataPanel SaveData;
    public AttentionPanel AttentionPanelPrefab;
    public OpeningPanel OpeningPanelPrefab;
    public EndingPanel EndingPanelPrefab;
    public ItemDetailPanel ItemDetailPanelPrefab;
    public PhonePanel PhonePanelPerfab;

    /// <summary>
    /// GameObjects checked by IsSubShowed; any one active in the hierarchy counts as open UI.
    /// </summary>
    public GameObject[] SubPanels;
    public GameObject Advertisment;

    /// <summary>
    /// Parent of the instantiated item and phone dialogs; any child here counts as open UI in
    /// IsSubShowed.
    /// </summary>
    public Transform DialogParent;

    public void ShowItemPanel(string item)
    {
        var go = GameManager.Instantiate<ItemDetailPanel>(ItemDetailPanelPrefab);
        go.transform.SetParent(DialogParent);
        // Local z is -100 here; the other dialogs use -300 or -500, which orders them by depth.
        go.transform.localPosition = Vector3.back * 100;
        go.Show(item);
    }

    public void ShowTitlePanel(string title)
    {
        // Upper-casing first lets the (CLONE) removal match. For example, "Kitchen(Clone)" becomes
        // "KITCHEN(CLONE)", then "KITCHEN", giving the key "LK_RN_KITCHEN".
        Title.Title.text = Localize.Format("LK_RN_" +
            title.ToUpper().Replace("(CLONE)", string.Empty));

        Title.Show();
    }

    public void ShowMarkPanel()
    {
        Mark.Show();
    }

    public void ShowSaveDataPanel()
    {
        SaveData.Show();
    }

    public void ShowScrapDetailPanel(string item)
    {
        // Linear search by ID: only the first match is shown, and nothing happens if no scrap
        // matches.
        foreach (var o in MasterDatas.Scraps)
        {
            if (o.ID == item)
            {
                ScrapDetail.Show(o);
                break;
            }
        }
    }


    public void ShowPhonePanel(ECPhoneEvent phoneEvent)
    {
        var phonePanel = GameManager.Instantiate<PhonePanel>(PhonePanelPerfab);

        phonePanel.phoneEvent = phoneEvent;

        phonePanel.transform.SetParent(DialogParent);
        phonePanel.transform.localPosition = Vector3.back * 500;
        phonePanel.Show();
    }

    public void ShowAttentionPanel()
    {
        var panel = GameManager.Instantiate<AttentionPanel>(AttentionPanelPrefab);
        // The attention, opening and ending panels are parented to this object, not DialogParent,
        // so they are not counted by the child check in IsSubShowed.
        panel.transform.SetParent(transform);
        panel.transform.localPosition = Vector3.back * 500;
        panel.Show();
    }

    public void ShowOpeningPanel()
    {
        var panel = GameManager.Instantiate<OpeningPanel>(OpeningPanelPrefab);
        panel.transform.SetParent(transform);
        panel.transform.localPosition = Vector3.back * 300;
        panel.Show();
    }

    public void ShowEndingPanel(int number)
    {
        // Records in PlayerPrefs that an ending was reached, and saves it at once before the panel
        // appears.
        PlayerPrefs.SetInt("ISGoEND", 1);
        PlayerPrefs.Save();
        var panel = GameManager.Instantiate<EndingPanel>(EndingPanelPrefab);
        panel.transform.SetParent(transform);
        panel.transform.localPosition = Vector3.back * 500;
        panel.Show(number);
    }

    public void ShowStartupPanel()
    {
        HUD.gameObject.SetActive(false);
        Startup.Show();
    }

    public void ShowDetailPanel(ECDetailEventData dataPrefab)
    {
        Detail.Show(dataPrefab);
    }

    public void ShowHintPanel()
    {
        Hint.Show();
    }

    public void ShowShopPanel()
    {
        Shop.Show();
    }

    public void ShowBagPanel()
    {
        Bag.Show();
    }

    public void ShowMapPanel()
    {
        Map.Show();
    }

    public void ShowScrapPanel()
    {
        Scrap.Show();
    }

    public void ShowSettingPanel(bool isTitle)
    {
        // The go-to-title button is hidden when settings are opened from the title screen (isTitle
        // true).
        Setting.GoTitleButton.SetActive(!isTitle);
        Setting.Show();
    }

    /// <summary>
    /// 判斷當下是否有從GUI進來的走法
    /// </summary>
    public bool IsSubShowed
    {
        // True as soon as any SubPanel is active, or otherwise when DialogParent has at least one
        // child. With an empty SubPanels array, only the dialog check remains.
        get
        {
            for (var i = 0; i < SubPanels.Length; i++)
            {
                if (SubPanels[i].activeInHierarchy)
                {
                    return true;
                }
            }

            if (DialogParent.childCount == 0)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 判斷當下是否有從GUI進來的走法
    /// </summary>
    public bool IsSubShowed2
    {
        get
        {
            for (var i = 0; i < SubPanels.Length; i++)
            {
                if (SubPanels[i].activeInHierarchy)
                {
                    // Same as IsSubShowed, except that an active Detail panel is skipped, so an
                    // open detail view on its own yields false.
                    if (SubPanels[i] == Detail.gameObject)
                        continue;
                    return true;
                }
            }

            if (DialogParent.childCount == 0)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// 在UI上有撞，或在進行點決時為true
    /// 用來取消遊戲物件進行操作
    /// </summary>
    public bool IsHintedUI
    {
        get
        {
            // The mouse position is converted to UI-camera world space; assigning it to a Vector2
            // keeps only x and y.
            Vector2 ray = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);

            // A 2D raycast with a zero direction works as a point test and returns whatever
            // collider overlaps that point.
            if (Physics2D.Raycast(ray, Vector2.zero).collider != null)
                return true;


            // When nothing is hit, a running Fade still counts as UI, so game objects ignore input
            // during fades.
            return IsFadeing;
        }
    }

    public bool IsHintedUIButton
    {
        get
        {
            Vector2 ray = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);

            RaycastHit2D hit = Physics2D.Raycast(ray, Vector2.zero);
            // Like IsHintedUI, but only a collider that carries a Button component counts as a
            // hit.
            if (hit.collider != null && hit.collider.GetComponent<Button>() != null)
                return true;

            return IsFadeing;
        }
    }

    protected override void Initialize()
    {
        base.Initialize();

        // The fade sprite starts hidden; each fade method activates it before tweening.
        FadeSprite.gameObject.SetActive(false);
    }

    #region Fade方法
    public void Fade(Action onFadeInComplete)
    {
        // Fade(callback) calls Fade(callback, 0), which calls Fade(callback, no-op, 0).
        Fade(onFadeInComplete, 0);
    }

    public void Fade(Action onFadeInComplete, float delay)
    {
        Fade(onFadeInComplete, () => { }, delay);
    }

    public void Fade(Action onFadeInComplete, Action onFadeOutComplete, float delay)
    {
        // Set only here and cleared only in OnFadeOutCompleted. The FadeIn/FadeOut(float)
        // overloads and FadeIn(time, callback) never set it.
        IsFadeing = true;
        FadeIn(onFadeInComplete, onFadeOutComplete, delay);
    }

    #region Easy to use fadein out.
    /// <summary>
    /// Fades to black over fadeTime with no callback and without touching IsFadeing; the sprite is
    /// left active and black.
    /// </summary>
    public void FadeIn(float fadeTime)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(0, 0, 0, .0f),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "time", fadeTime,
            "easetype", iTween.EaseType.easeOutQuad,
            "ignoretimescale", false));
    }

    /// <summary>
    /// Fades from black to clear over fadeTime; it has no completion handler, so the transparent
    /// sprite stays active.
    /// </summary>
    public void FadeOut(float fadeTime)
    {
        FadeSprite.color = Color.black;
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash(
           "from", Color.black,
           "to", new Color(0, 0, 0, .0f),
           "onupdate", "FadeColorUpdate",
           "time", fadeTime,
           "easetype", iTween.EaseType.easeOutQuad,
           "ignoretimescale", false));
    }
 
    #endregion

    public void FadeIn(float time,System.Action callback)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        // The callback reaches OnFadeInCompleted2 through iTween's oncompleteparams once black is
        // reached.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(0, 0, 0, .0f),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeInCompleted2",
            "oncompleteparams", callback,
            "time", time,
            "easetype", iTween.EaseType.easeOutQuad,
            "ignoretimescale", false));
    }
    private void OnFadeInCompleted2(object callback)
    {
        // iTween passes the completion parameter as an object, so it is cast back to an Action; a
        // null callback is skipped.
        System.Action action = (System.Action)callback;

        if (action != null)
            action();
    }

    /// <summary>
    /// First half of Fade: it reaches black in FadeTime / 2 (FadeTime 1 gives 0.5 s). Both
    /// callbacks and the delay are packed into one array because iTween carries a single completion
    /// parameter.
    /// </summary>
    void FadeIn(System.Action callback, System.Action callback2, float delay)
    {
        FadeSprite.color = new Color(0, 0, 0, 0);
        FadeSprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", new Color(0, 0, 0, .0f),
            "to", Color.black,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeInCompleted",
            "oncompleteparams", new object[] { callback, callback2, delay },
            "time", FadeTime / 2f,
            "easetype", iTween.EaseType.easeOutQuad,
            "ignoretimescale", false));
    }


    private void OnFadeInCompleted(object[] callbacks)
    {
        System.Action callback = (System.Action)callbacks[0];
        System.Action callback2 = (System.Action)callbacks[1];
        // The indices follow the array built in FadeIn: 0 and 1 are Actions and 2 is the boxed
        // float, so reordering one side breaks these casts.
        float delay = (float)callbacks[2];

        AutoFadeOut(callback, callback2, delay);
    }

    void AutoFadeOut(System.Action callback1, System.Action callback2, float delay)
    {
        FadeSprite.color = Color.black;
        FadeSprite.gameObject.SetActive(true);
        // Holds black for the delay and runs callback1 when the tween starts, so its work happens
        // behind a black screen. It then fades out in FadeTime / 2 and hands callback2 to
        // OnFadeOutCompleted. With FadeTime 1 and delay 0.2, Fade lasts about 0.5 + 0.2 + 0.5 =
        // 1.2 s.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", Color.black,
            "to", new Color(0, 0, 0, .0f),
            "delay", delay,
            "onstart", "OnAutoFadeOutStart",
            "onstartparams", callback1,
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeOutCompleted",
            "oncompleteparams", callback2,
            "time", FadeTime / 2,
            "easetype", iTween.EaseType.easeOutQuad,
            "ignoretimescale", false));
    }

    private void OnAutoFadeOutStart(object callbacko)
    {
        System.Action callback = (System.Action)callbacko;

        if (callback != null)
            callback();
    }

    /// <summary>
    /// 淡出方法
    /// </summary>
    /// <param name="callback">回呼方法(當淡出動畫結束時執執行的方法)</param>
    public void FadeOut(Action callback, float time)
    {
        FadeSprite.color = Color.black;
        FadeSprite.gameObject.SetActive(true);
        // Unlike FadeOut(float), this one ends in OnFadeOutCompleted, which hides the sprite,
        // clears IsFadeing and runs the callback.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", Color.black,
            "to", new Color(0, 0, 0, .0f),
            "onupdate", "FadeColorUpdate",
            "oncomplete", "OnFadeOutCompleted",
            "oncompleteparams", callback,
            "time", time,
            "easetype", iTween.EaseType.easeOutQuad,
            "ignoretimescale", false));
    }
    /// <summary>
    /// 淡出進行完直伿執行的方法
    /// </summary>
    private void OnFadeOutCompleted(Action callback)
    {
        // Ends the state set by Fade, so the pointer checks stop reporting a hit because of
        // fading.
        IsFadeing = false;
        FadeSprite.gameObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }
    #endregion
    //變色
    void FadeColorUpdate(Color color)
    {
        // iTween calls this with the interpolated color for every fade tween in this class.
        FadeSprite.color = color;
    }
}
