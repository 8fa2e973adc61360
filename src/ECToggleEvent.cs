/*
 * Touch event that switches a group of flags: a touch sets every Normals flag to Over and every
 * Selects flag to Opend. The object stays active only while its own flag is neither None nor Over.
 */
using UnityEngine;

public class ECToggleEvent : ECTouchEvent
{
    public string[] Normals;
    public string[] Selects;

    public override void OnFlagChanged(object flagName)
    {
        var status = FlagManager.Instance.GetFlagStatus(this.Flag);
        if (status == (int)ECEventStatus.None || status == (int)ECEventStatus.Over)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public override bool OnTouch()
    {
        // Returns false on a wrong item, so CheckEventHint tries the next collider; the base count
        // and flag logic is not used.
        if (NeedItem != string.Empty)
        {
            if (Singleton<ItemManager>.Instance.CurrentItem != NeedItem)
            {
                return false;
            }
        }

        if (OverItem)
        {
            Singleton<ItemManager>.Instance.Remove(NeedItem);
        }

        if (Sound != null)
        {
            GameManager.Sound.PlaySE(Sound.name);
        }

        for (var i = 0; i < Normals.Length; ++i)
        {
            FlagManager.Instance.SetFlagStatus(Normals[i], (int)ECEventStatus.Over, true);
        }

        for (var i = 0; i < Selects.Length; ++i)
        {
            FlagManager.Instance.SetFlagStatus(Selects[i], (int)ECEventStatus.Opend, true);
        }
        
        return true;
    }
}
