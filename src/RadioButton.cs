/*
 * Radio option that selects itself in its group on press, not on release, and shows its Checked
 * state through SetButtonState.
 */
using UnityEngine;

public sealed class RadioButton : ButtonBase
{
    #region Fields

    public bool Checked = false;

    public string Value = null;

    [System.NonSerialized]
    public RadioGroup Group;

    #endregion

    public override void OnPressed()
    {
        Group.Select(this);
    }

    public override void OnRelease()
    {

    }
    //sprite和文字 切换
    public void UpdateState()
    {
        if (Checked)
        {
            SetButtonState(true);
        }
        else
        {
            SetButtonState(false);
        }
    }
}
