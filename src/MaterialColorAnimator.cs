/*
 * Tweens one color property of a renderer's material from FromColor to ToColor over time seconds
 * with iTween, then removes itself. The fields are set before Start runs. iTween calls
 * OnUpdateColor by name on each step and OnColorUpdated at the end, which destroys only this
 * component and leaves the GameObject in place.
 */
using UnityEngine;
using System;

/// <summary>
/// マテリアルの色指定の変更
/// </summary>
public class MaterialColorAnimator : MonoBehaviour
{
	#region 🔹Type

	#endregion

	#region 🔹PublicField
    /// <summary>
    /// スプライト
    /// </summary>
    public MeshRenderer Sprite;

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

    public iTween.EaseType easetype = iTween.EaseType.linear;

    public string Property = "_Color";
    #endregion


    #region 🔹PublicMethod
    /// <summary>
    /// 開始
    /// </summary>
    void Start()
    {
        // Stops every iTween already running on this GameObject, so starting this color tween also
        // cancels any other tween on the same object.
        iTween.Stop(this.gameObject);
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
        // Renderer.material gives this renderer its own material instance, so other renderers that
        // share the material keep their color.
        this.Sprite.material.SetColor(this.Property, color);
    }

    /// <summary>
    /// 色が更新が完了した時に呼ばれます
    /// </summary>
    public void OnColorUpdated()
    {
        GameObject.Destroy(this);
    }
    #endregion

    #region 🔹PrivateField

    #endregion

    #region 🔹PrivateMethod

    #endregion
}
