using UnityEngine;
using System.Collections;

/// <summary>
/// Blinks a sprite as an alert. Show pulses alpha between 0 and 1, then after 2.5 seconds Hide
/// stops that pulse, fades the sprite out over 1 second and deactivates it. Punch fades in while
/// punching the scale and hands over to Hide when the punch ends. Every tween writes its color
/// through OnValueUpdate, and Start calls Show.
/// </summary>
public class ErrorIcon : MonoBehaviour
{
    public tk2dSprite Sprite;

    void Start()
    {
        Show();
    }

    public void Show()
    {
        Sprite.color = new Color(1, 1, 1, 0);
        Sprite.gameObject.SetActive(true);
        // Each leg of the pulse takes 0.5 seconds, so 2.5 seconds is five legs (0→1, 1→0, 0→1,
        // 1→0, 0→1) and ends fully visible, which matches Hide's start value of 1.
        iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1, 1, 1, 0), "to", new Color(1, 1, 1, 1), "time", 0.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "onupdate", "OnValueUpdate"));

        StartCoroutine(WaitForHide());
    }

    IEnumerator WaitForHide()
    {
        yield return new WaitForSeconds(2.5f);
        Hide();
    }

    void OnValueUpdate(Color color)
    {
        Sprite.color = color;
    }

    public void Hide()
    {
        // Stopping every tween on this object ends the looping pulse first; otherwise it would
        // keep overwriting the color during the fade-out.
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1, 1, 1, 1), "to", new Color(1, 1, 1, 0), "time", 1f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueUpdate", "oncomplete", "OnValueComplete"));
    }

    void OnValueComplete()
    {
        Sprite.gameObject.SetActive(false);
    }

    public void Punch()
    {
        Sprite.color = new Color(1, 1, 1, 0);
        Sprite.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1, 1, 1, 0), "to", new Color(1, 1, 1, 1), "time", 0.3f, "easetype", iTween.EaseType.linear, "onupdate", "OnValueUpdate"));
        // The fade-in takes 0.3 seconds. Hide starts when the one-second punch ends.
        iTween.PunchScale(gameObject, iTween.Hash("amount", Vector3.one * 0.3f, "time", 1, "oncomplete", "Hide"));
    }
}
