/*
 * Event that, when initialized with its flag at Start, waits Delay seconds and then sets the flag
 * to Opend.
 */
using UnityEngine;
using System.Collections;

public class ECTimeEvent : ECEvent
{
    public float Delay;

    public float Interval;

    public Object Sound = null;

    public float TextDelay;

    public string TextKey;

    public override void Initialize()
    {
        base.Initialize();

        // Any other status leaves the flag untouched and starts no coroutine.
        if (FlagManager.Instance.GetFlagStatus(Flag) == (int)ECEventStatus.Start)
        {
            StartCoroutine(EventCoroutine(Delay));
        }
    }

    private IEnumerator EventCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);

        FlagManager.Instance.SetFlagStatus(Flag, (int)ECEventStatus.Opend, true, true);

        yield break;
    }
}
