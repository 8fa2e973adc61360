/*
 * Animates a UI panel in and out with iTween and keeps its Status in step. Show activates the
 * object, marks it Showing and starts the configured background and foreground tweens. The longest
 * foreground tween's oncomplete calls OnForeComplete, which sets Showed. Hide runs only while the
 * object is active: it marks it Hideing, and the longest tween of either side calls
 * OnBackComplete, which deactivates the object and sets Hided. Color tweens are value tweens whose
 * onupdate callbacks copy only the alpha onto sprites and, optionally, onto every child renderer.
 */
using UnityEngine;
using System.Collections;

public class Panel : PanelBase
{
    #region Delegate Event Handler

    /// <summary>
    /// These hooks only set Status; overrides must still set it, because PanelBase.Update handles
    /// input only while Status is Showed.
    /// </summary>
    protected virtual void OnPanelShowing()
    {
        Status = PanelStatus.Showing;
    }
    protected virtual void OnPanelShowed()
    {
        Status = PanelStatus.Showed;
    }

    /// <summary>
    /// PanelBase.Update calls this once per Escape press, and only while no sub-panels are pushed,
    /// so Escape plays the hide animation.
    /// </summary>
    protected override void OnEscape()
    {
        Hide();
    }

    protected virtual void OnPanelHideing()
    {
        Status = PanelStatus.Hideing;
    }
    protected virtual void OnPanelHided()
    {
        Status = PanelStatus.Hided;
    }
    #endregion

    #region Methods

    /// <summary>
    /// The object is activated before the tweens start, because a deactivated object gets no
    /// updates to drive them. There is no guard here, so calling Show again snaps each enabled
    /// channel back to its From value and starts new tweens.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
        OnPanelShowing();
        StartShow();
    }
    public virtual void Hide()
    {
        // Hiding an inactive panel does nothing: Status stays as it is and no tweens start.
        if (gameObject.activeInHierarchy == true)
        {
            OnPanelHideing();
            StartHide();
        }
    }

    /// <summary>
    /// Either asset may be null; the matching Start method then jumps straight to its completion
    /// callback.
    /// </summary>
    public PanelAnimation ShowAnimation;
    public PanelAnimation HideAnimation;
    /// <summary>
    /// Tween targets; the move and scale channels overwrite their localPosition and localScale
    /// directly.
    /// </summary>
    public GameObject Background;
    public GameObject Foreground;
    /// <summary>
    /// Only the foreground's longest enabled tween (delay plus time) carries the completion
    /// callback, so Showed is set once, when the last foreground tween ends. Background tweens never
    /// end the show; with no foreground parameters the panel is Showed at once.
    /// </summary>
    protected virtual void StartShow()
    {
        // A null asset acts like an asset whose two sides are both null.
        PanelAnimationParameters foreAP = (ShowAnimation == null) ? null : ShowAnimation.Foreground;
        PanelAnimationParameters backAP = (ShowAnimation == null) ? null : ShowAnimation.Background;

        if (backAP == null && foreAP == null)
        {
            OnForeComplete();
            return;
        }

        // The zeroed slots are all overwritten in the foreground branch, which is the only place
        // they are read.
        float[] times = new float[4];
        if (backAP != null)
        {
            if (backAP.EnableColor)
            {
                Hashtable hash = new Hashtable();
                hash["from"] = backAP.ColorFrom;
                // The From alpha is applied at once, so the sprite already shows it during
                // ColorDelay, before iTween sends its first onupdate.
                OnShowBackColorUpdate(backAP.ColorFrom);
                hash["to"] = backAP.ColorTo;
                hash["time"] = backAP.ColorTime;
                hash["delay"] = backAP.ColorDelay;
                hash["easeType"] = backAP.ColorEaseType;
                // The tween runs on Background, but the update is sent by method name to this
                // object, so the callback must stay on this component.
                hash["onupdate"] = "OnShowBackColorUpdate";
                hash["onupdatetarget"] = gameObject;
                hash["ignoretimescale"] = backAP.ColorIgnoreTimeScale;
                iTween.ValueTo(Background.gameObject, hash);
            }
            if (backAP.EnableMove)
            {
                Hashtable hash = new Hashtable();
                // MoveTo tweens from the current position, so snapping to MoveFrom first fixes the
                // start; islocal makes MoveTo a local position as well.
                Background.transform.localPosition = backAP.MoveFrom;
                hash["position"] = backAP.MoveTo;
                hash["islocal"] = true;
                hash["time"] = backAP.MoveTime;
                hash["delay"] = backAP.MoveDelay;
                hash["easeType"] = backAP.MoveEaseType;
                hash["ignoretimescale"] = backAP.MoveIgnoreTimeScale;
                iTween.MoveTo(Background.gameObject, hash);
            }
            if (backAP.EnableScale)
            {
                Hashtable hash = new Hashtable();
                Background.transform.localScale = backAP.ScaleFrom;
                hash["scale"] = backAP.ScaleTo;
                hash["time"] = backAP.ScaleTime;
                hash["delay"] = backAP.ScaleDelay;
                hash["easeType"] = backAP.ScaleEaseType;
                hash["ignoretimescale"] = backAP.ScaleIgnoreTimeScale;
                iTween.ScaleTo(Background.gameObject, hash);
            }
        }
        if (foreAP != null)
        {
            // Example: color 0.3 + 0.1 = 0.4, move 0.5 + 0 = 0.5, scale and rotation off = -1, -1;
            // the maximum is index 1, so the move tween gets oncomplete.
            times[0] = foreAP.EnableColor ? foreAP.ColorTime + foreAP.ColorDelay : -1;
            times[1] = foreAP.EnableMove ? foreAP.MoveTime + foreAP.MoveDelay : -1;
            times[2] = foreAP.EnableScale ? foreAP.ScaleTime + foreAP.ScaleDelay : -1;
            times[3] = foreAP.EnableRotation ? foreAP.RotationTime + foreAP.RotationDelay : -1;

            // Disabled channels count as -1, so the longest channel is always an enabled one and
            // its tween gets oncomplete.
            int[] maxMinTimes = GetMaxMinIndex(times);
            // This returns after any background tweens have started; they still run to their end,
            // but they do not affect Status.
            if (!foreAP.EnableColor && !foreAP.EnableMove && !foreAP.EnableScale && !foreAP.EnableRotation)
            {
                OnForeComplete();
                return;
            }
            if (foreAP.EnableColor)
            {
                Hashtable hash = new Hashtable();
                OnShowForeColorUpdate(foreAP.ColorFrom);
                hash["from"] = foreAP.ColorFrom;
                hash["to"] = foreAP.ColorTo;
                hash["time"] = foreAP.ColorTime;
                hash["delay"] = foreAP.ColorDelay;
                hash["easeType"] = foreAP.ColorEaseType;
                hash["onupdate"] = "OnShowForeColorUpdate";
                hash["onupdatetarget"] = gameObject;
                hash["ignoretimescale"] = foreAP.ColorIgnoreTimeScale;
                // On a tie the lower index wins, because GetMaxMinIndex only replaces on a
                // strictly greater value: color 0.5 and move 0.5 give the callback to color.
                if (maxMinTimes[0] == 0)
                {
                    hash["oncomplete"] = "OnForeComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.ValueTo(Foreground.gameObject, hash);
            }

            if (foreAP.EnableMove)
            {
                Hashtable hash = new Hashtable();
                Foreground.transform.localPosition = foreAP.MoveFrom;
                hash["position"] = foreAP.MoveTo;
                hash["islocal"] = true;
                hash["time"] = foreAP.MoveTime;
                hash["delay"] = foreAP.MoveDelay;
                hash["easeType"] = foreAP.MoveEaseType;
                hash["ignoretimescale"] = foreAP.MoveIgnoreTimeScale;
                if (maxMinTimes[0] == 1)
                {
                    hash["oncomplete"] = "OnForeComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.MoveTo(Foreground.gameObject, hash);
            }

            if (foreAP.EnableScale)
            {
                Hashtable hash = new Hashtable();
                Foreground.transform.localScale = foreAP.ScaleFrom;
                hash["scale"] = foreAP.ScaleTo;
                hash["time"] = foreAP.ScaleTime;
                hash["delay"] = foreAP.ScaleDelay;
                hash["easeType"] = foreAP.ScaleEaseType;
                hash["ignoretimescale"] = foreAP.ScaleIgnoreTimeScale;
                if (maxMinTimes[0] == 2)
                {
                    hash["oncomplete"] = "OnForeComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.ScaleTo(Foreground.gameObject, hash);
            }
            if (foreAP.EnableRotation)
            {
                Hashtable hash = new Hashtable();
                // RotateBy turns relative to the current rotation and no start rotation is set, so
                // the end pose depends on where the foreground is when the show begins.
                hash["amount"] = foreAP.RotationAmount;
                hash["time"] = foreAP.RotationTime;
                hash["delay"] = foreAP.RotationDelay;
                hash["easeType"] = foreAP.RotationEaseType;
                hash["ignoretimescale"] = foreAP.RotationIgnoreTimeScale;
                if (maxMinTimes[0] == 3)
                {
                    hash["oncomplete"] = "OnForeComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.RotateBy(Foreground.gameObject, hash);
            }

        }
        else
        {
            // Reached when only background parameters exist.
            OnForeComplete();
        }
    }
    /// <summary>
    /// On hide the background and foreground channels are compared together across 8 slots, and the
    /// longest enabled one calls OnBackComplete, which deactivates the panel. A null side or a
    /// disabled channel leaves its slot at -1.
    /// </summary>
    protected virtual void StartHide()
    {
        PanelAnimationParameters foreAP = (HideAnimation == null) ? null : HideAnimation.Foreground;
        PanelAnimationParameters backAP = (HideAnimation == null) ? null : HideAnimation.Background;

        
        if (backAP == null && foreAP == null)
        {
            OnBackComplete();
            return;
        }

        float[] times = new float[] { -1, -1, -1, -1, -1, -1, -1, -1 };

        if (backAP != null)
        {

            // Example: background color 0.2 + 0 = 0.2 and foreground move 0.1 + 0.3 = 0.4 give
            // index 5, so the foreground move tween ends the hide.
            times[0] = backAP.EnableColor ? backAP.ColorDelay + backAP.ColorTime : -1;
            times[1] = backAP.EnableMove ? backAP.MoveDelay + backAP.MoveTime : -1;
            times[2] = backAP.EnableScale ? backAP.ScaleDelay + backAP.ScaleTime : -1;
            // Slot 3, background rotation, stays -1: no background rotation tween is started below.

        }
        if (foreAP != null)
        {
            times[4] = foreAP.EnableColor ? foreAP.ColorDelay + foreAP.ColorTime : -1;
            times[5] = foreAP.EnableMove ? foreAP.MoveDelay + foreAP.MoveTime : -1;
            times[6] = foreAP.EnableScale ? foreAP.ScaleDelay + foreAP.ScaleTime : -1;
            times[7] = foreAP.EnableRotation ? foreAP.RotationDelay + foreAP.RotationTime : -1;
        }

        // Slots 0 to 2 are background color, move and scale; 4 to 7 are foreground color, move,
        // scale and rotation. The index checks below use this same layout.
        int[] maxMinTimes = GetMaxMinIndex(times);
        // With every channel off the panel deactivates and becomes Hided at once.
        if (times[maxMinTimes[0]] < 0)
        {
            OnBackComplete();
            return;
        }


        if (backAP != null)
        {
            if (backAP.EnableColor)
            {
                Hashtable hash = new Hashtable();
                hash["from"] = backAP.ColorFrom;
                // As on show, the start alpha is applied at once so it holds during the delay.
                OnHideBackColorUpdate(backAP.ColorFrom);
                hash["to"] = backAP.ColorTo;
                hash["time"] = backAP.ColorTime;
                hash["delay"] = backAP.ColorDelay;
                hash["easeType"] = backAP.ColorEaseType;
                hash["onupdate"] = "OnHideBackColorUpdate";
                hash["onupdatetarget"] = gameObject;
                hash["ignoretimescale"] = backAP.ColorIgnoreTimeScale;
                if (maxMinTimes[0] == 0)
                {
                    hash["oncomplete"] = "OnBackComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.ValueTo(Background.gameObject, hash);
            }
            if (backAP.EnableMove)
            {
                Hashtable hash = new Hashtable();
                Background.transform.localPosition = backAP.MoveFrom;
                hash["position"] = backAP.MoveTo;
                hash["islocal"] = true;
                hash["time"] = backAP.MoveTime;
                hash["delay"] = backAP.MoveDelay;
                hash["easeType"] = backAP.MoveEaseType;
                hash["ignoretimescale"] = backAP.MoveIgnoreTimeScale;
                if (maxMinTimes[0] == 1)
                {
                    hash["oncomplete"] = "OnBackComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.MoveTo(Background.gameObject, hash);
            }
            if (backAP.EnableScale)
            {
                Hashtable hash = new Hashtable();
                Background.transform.localScale = backAP.ScaleFrom;
                hash["scale"] = backAP.ScaleTo;
                hash["time"] = backAP.ScaleTime;
                hash["delay"] = backAP.ScaleDelay;
                hash["easeType"] = backAP.ScaleEaseType;
                hash["ignoretimescale"] = backAP.ScaleIgnoreTimeScale;
                if (maxMinTimes[0] == 2)
                {
                    hash["oncomplete"] = "OnBackComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.ScaleTo(Background.gameObject, hash);
            }
        }

        if (foreAP != null)
        {
            if (foreAP.EnableColor)
            {
                Hashtable hash = new Hashtable();
                hash["from"] = foreAP.ColorFrom;
                OnHideForeColorUpdate(foreAP.ColorFrom);
                hash["to"] = foreAP.ColorTo;
                hash["time"] = foreAP.ColorTime;
                hash["delay"] = foreAP.ColorDelay;
                hash["easeType"] = foreAP.ColorEaseType;
                hash["onupdate"] = "OnHideForeColorUpdate";
                hash["onupdatetarget"] = gameObject;
                hash["ignoretimescale"] = foreAP.ColorIgnoreTimeScale;
                if (maxMinTimes[0] == 4)
                {
                    // A foreground tween can still call OnBackComplete: on hide, whichever tween
                    // lasts longest deactivates the panel.
                    hash["oncomplete"] = "OnBackComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.ValueTo(Foreground.gameObject, hash);
            }

            if (foreAP.EnableMove)
            {
                Hashtable hash = new Hashtable();
                Foreground.transform.localPosition = foreAP.MoveFrom;
                hash["position"] = foreAP.MoveTo;
                hash["islocal"] = true;
                hash["time"] = foreAP.MoveTime;
                hash["delay"] = foreAP.MoveDelay;
                hash["easeType"] = foreAP.MoveEaseType;
                hash["ignoretimescale"] = foreAP.MoveIgnoreTimeScale;
                if (maxMinTimes[0] == 5)
                {
                    hash["oncomplete"] = "OnBackComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.MoveTo(Foreground.gameObject, hash);
            }

            if (foreAP.EnableScale)
            {
                Hashtable hash = new Hashtable();
                Foreground.transform.localScale = foreAP.ScaleFrom;
                hash["scale"] = foreAP.ScaleTo;
                hash["time"] = foreAP.ScaleTime;
                hash["delay"] = foreAP.ScaleDelay;
                hash["easeType"] = foreAP.ScaleEaseType;
                hash["ignoretimescale"] = foreAP.ScaleIgnoreTimeScale;
                if (maxMinTimes[0] == 6)
                {
                    hash["oncomplete"] = "OnBackComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.ScaleTo(Foreground.gameObject, hash);
            }
            if (foreAP.EnableRotation)
            {
                Hashtable hash = new Hashtable();
                hash["amount"] = foreAP.RotationAmount;
                hash["time"] = foreAP.RotationTime;
                hash["delay"] = foreAP.RotationDelay;
                hash["easeType"] = foreAP.RotationEaseType;
                hash["ignoretimescale"] = foreAP.RotationIgnoreTimeScale;
                if (maxMinTimes[0] == 7)
                {
                    hash["oncomplete"] = "OnBackComplete";
                    hash["oncompletetarget"] = gameObject;
                }
                iTween.RotateBy(Foreground.gameObject, hash);
            }

        }
    }
    /// <summary>
    /// Only alpha is taken from the tweened color. A tween from (1,0,0,0) to (1,0,0,1) fades the
    /// sprite in and keeps its own RGB.
    /// </summary>
    protected virtual void OnShowBackColorUpdate(Color color)
    {
        tk2dBaseSprite sprite = Background.GetComponent<tk2dBaseSprite>();
        if (sprite != null)
        {
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, color.a);
        }
    }
    protected virtual void OnShowForeColorUpdate(Color color)
    {
        tk2dBaseSprite sprite = Foreground.GetComponent<tk2dBaseSprite>();
        
        if (sprite != null)
        {
            // Image
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, color.a);
        }

        // This reads ShowAnimation.Foreground directly; it is reached only through the foreground
        // color tween or its pre-call, both of which run after foreAP was found non-null.
        if(ShowAnimation.Foreground.ColorRecursively)
        {
            // Lable and SlicedSprite
            ColorUpdate(Foreground, color);
        }
    }
    /// <summary>
    /// Sets alpha on four renderer kinds under the given object and keeps each one's RGB. The
    /// parameter hides the component's own gameObject property.
    /// </summary>
    void ColorUpdate(GameObject gameObject, Color color)
    {
        // Lable
        tk2dSprite[] notPanelSprite = gameObject.GetComponentsInChildren<tk2dSprite>(true);
        for (int i = 0; i < notPanelSprite.Length; i++)
        {
            notPanelSprite[i].color = new Color(notPanelSprite[i].color.r, notPanelSprite[i].color.g, notPanelSprite[i].color.b, color.a);

        }
        tk2dTextMesh[] notPanelMesh = gameObject.GetComponentsInChildren<tk2dTextMesh>(true);

        for (int i = 0; i < notPanelMesh.Length; i++)
        {
            notPanelMesh[i].color = new Color(notPanelMesh[i].color.r, notPanelMesh[i].color.g, notPanelMesh[i].color.b, color.a);
            // Text meshes carry a second color, and both get the same alpha.
            notPanelMesh[i].color2 = new Color(notPanelMesh[i].color2.r, notPanelMesh[i].color2.g, notPanelMesh[i].color2.b, color.a);

        }
        // SlicedSprite
        tk2dSlicedSprite[] notPanelSliceSprite = gameObject.GetComponentsInChildren<tk2dSlicedSprite>(true);
        for (int i = 0; i < notPanelSliceSprite.Length; i++)
        {
            notPanelSliceSprite[i].color = new Color(notPanelSliceSprite[i].color.r, notPanelSliceSprite[i].color.g, notPanelSliceSprite[i].color.b, color.a);

        }
        SpriteRenderer[] spriteS = gameObject.GetComponentsInChildren<SpriteRenderer>(true);

        for (int i = 0; i < spriteS.Length; i++)
        {
            spriteS[i].color = new Color(spriteS[i].color.r, spriteS[i].color.g, spriteS[i].color.b, color.a);
        }
    }
    /// <summary>
    /// Same alpha-only update as on show, kept apart so that it has its own callback name.
    /// </summary>
    protected virtual void OnHideBackColorUpdate(Color color)
    {
        tk2dBaseSprite sprite = Background.GetComponent<tk2dBaseSprite>();
        if (sprite != null)
        {
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, color.a);
        }
    }
    protected virtual void OnHideForeColorUpdate(Color color)
    {
        tk2dBaseSprite sprite = Foreground.GetComponent<tk2dBaseSprite>();
        if(sprite != null)
        {
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, color.a);
        }

        // On hide the recursive flag comes from HideAnimation, not ShowAnimation.
        if(HideAnimation.Foreground.ColorRecursively)
        {
            ColorUpdate(Foreground, color);
        }
    }

    /// <summary>
    /// iTween calls this by name as oncomplete; StartShow also calls it directly when nothing
    /// animates the foreground.
    /// </summary>
    public void OnForeComplete()
    {
        OnPanelShowed();
    }

    public virtual void OnBackComplete()
    {
        // Deactivating triggers PanelBase.OnDisable, which pops this panel from its owner's stack,
        // before Status becomes Hided.
        gameObject.SetActive(false);
        OnPanelHided();
    }


    //返回数组，第一个值为时间最大键值，第二个时最最短；
    int[] GetMaxMinIndex(float[] backdelays)
    {
        // Returns {maxIndex, minIndex}. Strict comparisons keep the first index on ties, and the
        // array must not be empty. For example, {0.4, 0.5, -1, -1} gives {1, 2}.
        float maxvalue = backdelays[0];
        float minvalue = backdelays[0];
        int maxindex = 0;
        int minindex = 0;
        for (int i = 1; i < backdelays.Length; i++)
        {
            if (backdelays[i] > maxvalue)
            {
                maxvalue = backdelays[i];
                maxindex = i;
            }
            if (backdelays[i] < minvalue)
            {
                minvalue = backdelays[i];
                minindex = i;
            }
        }
        return new int[] { maxindex, minindex };
    }
    #endregion
}
