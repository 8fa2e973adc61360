/*
 * Event whose child sprites appear when the flashlight turns off and then fade over Effective
 * seconds. It listens for FLASHLIGHT_UPDATED from Startup until OnDestroy.
 */
using UnityEngine;

public class ECSilverlightEvent : ECEvent
{
    public bool IsShowed = false;

    /// <summary>
    /// Fade time in seconds, passed to iTween.
    /// </summary>
    public int Effective = 5;

    protected override void Startup()
    {
        NotificationCenter.Instance.AddObserver(this, OnFlashLightChange, MSG.FLASHLIGHT_UPDATED);

        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);

        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].gameObject.SetActive(false);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        NotificationCenter.Instance.RemoveObserver(this, MSG.FLASHLIGHT_UPDATED);
    }

    /// <summary>
    /// Ignores the payload and reads the flashlight state from PlayerDatas instead.
    /// </summary>
    private void OnFlashLightChange(object status)
    {
        if (PlayerDatas.Instance.IsFlashLightOn)
        {
            SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);

            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].gameObject.SetActive(false);
            }

            // Stops any running fade so it cannot go on setting alpha on the hidden sprites.
            iTween.Stop(this.gameObject);
        }
        else
        {
            SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);

            for (int i = 0; i < renderers.Length; i++)
            {
                // Resets alpha to 1 first, so a sprite that already faded shows fully again.
                renderers[i].color = new Color(renderers[i].color.r, renderers[i].color.g, renderers[i].color.b, 1);
                renderers[i].gameObject.SetActive(true);
            }

            IsShowed = true;

            // iTween calls OnColorChange by name with each value from 1 down to 0.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 0, "time", Effective, "onupdate", "OnColorChange"));
        }
    }

    private void OnColorChange(float alpha)
    {
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);

        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].color = new Color(renderers[i].color.r, renderers[i].color.g, renderers[i].color.b, alpha);
        }
    }
}
