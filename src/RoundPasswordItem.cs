using UnityEngine;

/// <summary>
/// A dial; Index picks the current entry of Angles, which lists the z rotations it cycles through.
/// </summary>
public class RoundPasswordItem : Button
{
    /// <summary>
    /// 角度
    /// </summary>
    public float[] Angles;

    /// <summary>
    /// 目前角度
    /// </summary>
    public int Index;
}
