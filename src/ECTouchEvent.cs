/*
 * Base touch event: each touch while its flag is not Over adds to a count, and on reaching Count
 * the flag becomes Opend, or Over when CompleteHidden is set.
 */
using UnityEngine;

public class ECTouchEvent : ECEvent
{
    public int Count;

    public Object Sound;

    public bool IsOnce = false;

    protected int touchCount = 0;

    public bool CompleteHidden = false;

    /// <summary>
    /// Optional; CheckEventHint calls it with the tap position after a successful touch.
    /// </summary>
    public System.Func<Vector3, bool> ShowCustomizeTouchEffect;

    public virtual bool OnTouch()
    {
        if (Flag == string.Empty)
        {
            return false;
        }

        // Once the flag is Over, a touch does nothing but still returns true and consumes the tap.
        if (FlagManager.Instance.GetFlagStatus(Flag) != (int)ECEventStatus.Over)
        {
            if (NeedItem != string.Empty)
            {
                if (Singleton<ItemManager>.Instance.CurrentItem != NeedItem)
                {
                    return false;
                }
            }

            if (Sound != null)
            {
                GameManager.Sound.PlaySE(Sound.name.ToString());
            }

            touchCount++;
            // Count 3 completes on the third touch, and 0 or 1 on the first; once the flag is
            // Opend, later touches set Opend again.
            if (touchCount >= Count)
            {
                if (OverItem)
                {
                    Singleton<ItemManager>.Instance.Remove(NeedItem);
                }

                FlagManager.Instance.SetFlagStatus(Flag, CompleteHidden ? (int)ECEventStatus.Over : (int)ECEventStatus.Opend, true);
            }
        }

        return true;
    }
}
