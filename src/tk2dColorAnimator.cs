/*
 * Fades a tk2d sprite and/or text mesh from FromColor to ToColor once, then removes itself. Start
 * hands the tween to iTween.ValueTo, which calls OnUpdateColor by name with each interpolated
 * Color and then calls OnColorUpdated by name when the time has run out. That last call destroys
 * only this component and leaves the GameObject in place.
 */
using UnityEngine;
using System;

/// <summary>
/// tk2dスプライト・テキストの色変更
/// </summary>
public class tk2dColorAnimator : MonoBehaviour
{
	#region 🔹Type

	#endregion

	#region 🔹PublicField
    /// <summary>
    /// スプライト
    /// </summary>
    public tk2dBaseSprite Sprite;

    /// <summary>
    /// テキスト
    /// </summary>
    public tk2dTextMesh Text;

    /// <summary>
    /// 時間
    /// </summary>
    public float time;

    /// <summary>
    /// from
    /// </summary>
    public Color FromColor;

    /// <summary>
    /// to
    /// </summary>
    public Color ToColor;

    /// <summary>
    /// Easing curve that iTween applies between FromColor and ToColor over time seconds.
    /// </summary>
    public iTween.EaseType easetype = iTween.EaseType.linear;
    #endregion


    #region 🔹PublicMethod
    /// <summary>
    /// 開始
    /// </summary>
    void Start()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", this.FromColor,
            "to", this.ToColor,
            "time", this.time,
            "easetype", this.easetype,
            "onupdate", "OnUpdateColor",
            "oncomplete", "OnColorUpdated"
        ));
    }

    /// <summary>
    /// 色が変更された時に呼び出されます
    /// </summary>
    public void OnUpdateColor(Color color)
    {
        // Either target may be left unassigned; each one that is assigned gets the same color.
        if (this.Sprite != null)
        {
            this.Sprite.color = color;
        }
        if (this.Text != null)
        {
            this.Text.color = color;
        }
    }

    /// <summary>
    /// 色が更新が完了した時に呼ばれます
    /// </summary>
    public void OnColorUpdated()
    {
        // Destroying this removes the component alone, so the sprite and text keep the last color
        // they were given.
        GameObject.Destroy(this);
    }
    #endregion

    #region 🔹PrivateField

    #endregion

    #region 🔹PrivateMethod

    #endregion
}
