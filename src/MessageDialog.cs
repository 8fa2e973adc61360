using System;
using UnityEngine;

/// <summary>
/// メッセージダイアログ
/// Its view is the prefab at Resources "MessageDialog". While open it sits under
/// GUIGroup.DialogParent; its buttons (Button with Method OnYes, OnNo or OnOK, no Receiver) send
/// their press to the dialog, which closes, passes the pressed button to Callback and is destroyed.
/// Closed by Escape, it passes None.
/// </summary>
public class MessageDialog : Panel
{
    public tk2dTextMesh Text;
    public GameObject Yes;
    public GameObject No;
    public GameObject OK;

    public Action<DialogButtons> Callback;

    DialogButtons mResult;

    public static MessageDialog Show(string text, DialogButtons buttons)
    {
        MessageDialog dialog = GameManager.Load<MessageDialog>("MessageDialog");
        dialog.transform.SetParent(Singleton<GUIGroup>.Instance.DialogParent);
        // 100 back, in front of the panels under DialogParent that sit deeper.
        dialog.transform.localPosition = Vector3.back * 100;
        dialog.Text.text = text;
        dialog.Yes.SetActive(buttons == DialogButtons.YesNo || buttons == DialogButtons.Yes);
        dialog.No.SetActive(buttons == DialogButtons.YesNo || buttons == DialogButtons.No);
        dialog.OK.SetActive(buttons == DialogButtons.OK);
        dialog.Show();
        return dialog;
    }

    void OnYes()
    {
        Answer(DialogButtons.Yes);
    }

    void OnNo()
    {
        Answer(DialogButtons.No);
    }

    void OnOK()
    {
        Answer(DialogButtons.OK);
    }

    void Answer(DialogButtons button)
    {
        mResult = button;
        Hide();
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();
        Destroy(gameObject);
        if (Callback != null)
        {
            Callback(mResult);
        }
    }
}
