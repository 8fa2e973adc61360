/*
 * A button that keeps a checked flag, mirrors it from a public field on another component, and
 * reports it as the click parameter. Reference reads that field by reflection at Start and again
 * after each click, so a bound source field overrides the local toggle. Pressing passes the
 * opposite of Checked to SetButtonState, and releasing passes Checked back.
 */
using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// トグルボタン
/// </summary>
public sealed class ToggleButton : Button
{
    #region 🔹Inspector
	/// <summary>
    /// 監視するオブジェクト
    /// </summary>
    public GameObject Source;

    /// <summary>
    /// コンポーネント
    /// </summary>
    public string Component;

    /// <summary>
    /// フラグ名
    /// </summary>
    public string Member;
    #endregion

    #region 🔹Variable
    /// <summary>
    /// フラグの判定用
    /// </summary>
    public bool Checked;
    #endregion

    #region 🔹Method
    private void Start()
    {
        Reference();
    }

    /// <summary>
    /// 押した時の処理
    /// </summary>
    public override void OnPressed()
    {
        base.SetButtonState(!Checked);
    }

    /// <summary>
    /// 離した時の処理
    /// </summary>
    public override void OnRelease()
    {
        base.SetButtonState(Checked);
    }

    public override void OnClick(GameObject sender)
    {
        // The flag flips before the base click handling, so anything the base reports sees the new
        // value. Reference then re-reads the source.
        Checked = !Checked;
        base.OnClick(sender);

        Reference();
    }

    protected override object GetParameter(string parameter)
    {
        // An empty parameter is replaced by the checked flag as a boxed bool, and any other text
        // is returned unchanged.
        if (string.IsNullOrEmpty(parameter))
        {
            return Checked;
        }
        return parameter;
    }

    private void Reference()
    {
        if (Source != null)
        {
            // The component is looked up by its type name, and Member must name a public field,
            // because GetField with no binding flags skips properties and non-public fields. Any
            // missing link leaves Checked as it was.
            var component = Source.GetComponent(this.Component);
            if (component != null)
            {
                var type = component.GetType();
                var field = type.GetField(Member);
                if (field != null)
                {
                    // Convert.ToBoolean turns a null field value into false and throws when the
                    // value has no conversion to bool.
                    this.Checked = Convert.ToBoolean(field.GetValue(component));
                    base.SetButtonState(this.Checked);
                }
            }
        }
    }
    #endregion
}
