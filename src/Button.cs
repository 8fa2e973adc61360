/*
 * Clickable control that, on click, sends a message named by Method to Receiver, passing this
 * button by default, and then plays its sound effect.
 */
using UnityEngine;


/// <summary>
/// ボタンコントロール
/// </summary>
public class Button : ButtonBase
{
    public GameObject Receiver;
	public string Method;
	public string Sound = "ButtonClick";

    private void Start()
    {
		// An empty Method falls back to the GameObject name, so a button named Retry calls Retry
		// on its receiver.
		if (string.IsNullOrEmpty(Method))
		{
			Method = name;
		}
    }

    /// <summary>
    /// クリック時
    /// </summary>
    /// <param name="sender">送信元</param>
    public override void OnClick(GameObject sender)
    {
        if (Receiver == null)
        {
            // With no receiver set, the message goes back to the sender, and this assignment is
            // kept for later clicks.
            Receiver = sender;
        }

		Receiver.SendMessage(string.IsNullOrEmpty(Method) ? name : Method, GetParameter(null));
		GameManager.Sound.PlaySE(Sound);
    }

    protected virtual object GetParameter(string parameter)
    {
        // In this class, the null passed by OnClick yields the button itself; subclasses can
        // override this to send something else.
        if (string.IsNullOrEmpty(parameter))
        {
            return this;
        }
		else
		{
			return parameter;
		}
	}
}
