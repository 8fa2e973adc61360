/*
 * Mirrors the flashlight state onto scene objects: LightObject is shown and the optional
 * MaskObject hidden while the light is on. Awake applies the current state at once, and OnDestroy
 * removes the observer.
 */
using UnityEngine;

public class LightController : MonoBehaviour
{
    public GameObject LightObject;
    public GameObject MaskObject;

    void Awake()
    {
        NotificationCenter.Instance.AddObserver(this, new System.Action<object>(OnLightChanged), "MSG_FLASHLIGHT_UPDATED");

        OnLightChanged(PlayerDatas.Instance.IsFlashLightOn);
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveObserver(this, "MSG_FLASHLIGHT_UPDATED");
    }

    void OnLightChanged(object light)
    {
        // The payload must be a boxed bool, or the cast throws.
        bool flag = (bool)light;
        LightObject.SetActive(flag);
        if (MaskObject != null)
        {
            MaskObject.SetActive(!flag);
        }
    }
}
