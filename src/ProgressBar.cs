/*
 * Shows progress by scaling Bar along x to current / total, either at once or as a linear iTween
 * at Speed, which then calls an optional callback. The setters keep total at least 1 and current
 * within [0, total].
 */
using UnityEngine;
using System;

public class ProgressBar : MonoBehaviour
{
    #region Propeties
    public Transform Bar;
    [SerializeField]
    float total = 100.0f;
    [SerializeField]
    float current = 0.0f;
    public float Speed = 0.5f;

    public float Total
    {
        get
        {
            return total;
        }
        set
        {
            // The lower bound of 1 keeps the division in UpdateProgress from dividing by zero
            // through this setter.
            total = Mathf.Clamp(value, 1, 2.147483647E9f);
        }
    }

    public float Current
    {
        get
        {
            return current;
        }
        set
        {
            // Clamped against the total as it is at this moment: with Total 200, setting 250 gives
            // 200, and 50 gives a scale of 0.25.
            current = Mathf.Clamp(value, 0, total);
        }
    }
    #endregion

    #region Methods

    public void UpdateProgress()
    {
        Bar.localScale = new Vector3(current / total, 1.0f, 1.0f);
    }
    public void UpdateProgress(Action callback)
    {
        // Speed sets the rate rather than the duration. The Vector3 value tween sends
        // OnScaleUpdate each step, and oncompleteparams hands the callback to OnOperationComplete.
        iTween.ValueTo(gameObject, iTween.Hash("from", Bar.localScale, "to", new Vector3(current / total, 1.0f, 1.0f), "speed", Speed, "easetype", iTween.EaseType.linear, "onupdate", "OnScaleUpdate", "oncomplete", "OnOperationComplete", "oncompleteparams", callback));
    }

    void OnScaleUpdate(Vector3 scale)
    {
        Bar.localScale = scale;
    }

    void OnOperationComplete(Action callback)
    {
        if (callback != null)
        {
            callback();
        }
    }
    #endregion

}
