/*
 * Flashlight toggle. It works only while the player holds item_flashlight2. State lives in
 * PlayerDatas.IsFlashLightOn and is broadcast as MSG_FLASHLIGHT_UPDATED, which this button and
 * LightController both observe.
 */
using UnityEngine;

public class LightButton : Button
{
    public GameObject OnSprite;
    public GameObject OffSprite;

    /// <summary>
    /// Reads OnSprite.activeInHierarchy, so it is false whenever the button or any parent is
    /// inactive.
    /// </summary>
    public bool IsOn
    {
        get { return OnSprite.activeInHierarchy; }
    }

    void Start()
    {
        NotificationCenter.Instance.AddObserver(this, new System.Action<object>(OnFlashLightChanged), "MSG_FLASHLIGHT_UPDATED");
        NotificationCenter.Instance.AddObserver(this, new System.Action<object>(OnItemChanged), "ITEM_UPDATED");
    }

    /// <summary>
    /// Runs on ITEM_UPDATED. Holding the item switches the light on. Losing it forces the light off
    /// and hides both sprites, so the button looks absent and cannot be pressed.
    /// </summary>
    public void OnItemChanged(object nothing)
    {
        if (Singleton<ItemManager>.Instance.ContainsItem("item_flashlight2"))
        {
            GetComponent<BoxCollider2D>().enabled = true;

            On();
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false;

            PlayerDatas.Instance.IsFlashLightOn = false;
            NotificationCenter.Instance.PostNotification("MSG_FLASHLIGHT_UPDATED", false);

            OnSprite.SetActive(false);
            OffSprite.SetActive(false);
        }
    }

    public void OnFlashLightChanged(object flag)
    {
        OnSprite.SetActive(PlayerDatas.Instance.IsFlashLightOn);
        OffSprite.SetActive(!PlayerDatas.Instance.IsFlashLightOn);
    }

    /// <summary>
    /// Unlike OnItemChanged, this restores the saved on/off state instead of forcing the light on.
    /// </summary>
    public void OnEnable()
    {
        if (Singleton<ItemManager>.Instance.ContainsItem("item_flashlight2"))
        {
            GetComponent<BoxCollider2D>().enabled = true;

            if (PlayerDatas.Instance.IsFlashLightOn)
                On();
            else
                Off();
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false;

            PlayerDatas.Instance.IsFlashLightOn = false;
            NotificationCenter.Instance.PostNotification("MSG_FLASHLIGHT_UPDATED", false);

            OnSprite.SetActive(false);
            OffSprite.SetActive(false);
        }
    }


    public void On()
    {
        PlayerDatas.Instance.IsFlashLightOn = true;
        OnSprite.SetActive(true);
        OffSprite.SetActive(false);

        // This button observes the same message, so OnFlashLightChanged reapplies the same sprite
        // states.
        NotificationCenter.Instance.PostNotification("MSG_FLASHLIGHT_UPDATED", true);
    }

    public void Off()
    {
        PlayerDatas.Instance.IsFlashLightOn = false;
        OnSprite.SetActive(false);
        OffSprite.SetActive(true);

        NotificationCenter.Instance.PostNotification("MSG_FLASHLIGHT_UPDATED", false);
    }
}
