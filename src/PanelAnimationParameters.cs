/*
 * Serializable tween settings for one side of a panel, in four channels: color, move, scale and
 * rotation. A channel is used only when its Enable flag is set. Panel compares time plus delay to
 * pick the tween that ends the animation, and applies only the alpha of the color channel.
 */
using UnityEngine;

[System.Serializable]
public class PanelAnimationParameters
{
    public bool EnableColor = false;
    public Color ColorFrom = new Color(1, 1, 1, 1);
    public Color ColorTo = new Color(1, 1, 1, 1);
    public float ColorTime;
    public float ColorDelay;
    public iTween.EaseType ColorEaseType = iTween.EaseType.linear;
    public bool ColorIgnoreTimeScale = false;
    public bool ColorRecursively = false;//递归子级
    public bool EnableMove = false;
    public Vector3 MoveFrom;
    public Vector3 MoveTo;
    public float MoveTime;
    public float MoveDelay;
    public iTween.EaseType MoveEaseType = iTween.EaseType.linear;
    public bool MoveIgnoreTimeScale = false;
    public bool EnableScale = false;
    public Vector3 ScaleFrom;
    public Vector3 ScaleTo;
    public float ScaleTime;
    public float ScaleDelay;
    public iTween.EaseType ScaleEaseType = iTween.EaseType.linear;
    public bool ScaleIgnoreTimeScale = false;
    public bool EnableRotation = false;
    /// <summary>
    /// Relative amount for iTween.RotateBy; there is no From value, so it adds to the current
    /// rotation.
    /// </summary>
    public Vector3 RotationAmount;
    public float RotationTime;
    public float RotationDelay;
    public iTween.EaseType RotationEaseType = iTween.EaseType.linear;
    public bool RotationIgnoreTimeScale = false;
}
