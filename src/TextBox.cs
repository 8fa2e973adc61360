/*
 * Opens the touch-screen keyboard and waits in a coroutine until input is done. It then cleans the
 * text and passes it to Close. Close shows either the text label or the placeholder and then hands
 * the text to the callback.
 */
using UnityEngine;
using System.Collections;
using System;
public class TextBox : MonoBehaviour
{
    [SerializeField]
    Label m_Text;
    [SerializeField]
    Label m_Placeholder;

    public TouchScreenKeyboardType Type;

    public string Default = string.Empty;

    public bool Multiline = false;

    public bool Secure = false;

    public int MaxLenght = 50;

    public void Open(Action<string> onCompleted)
    {
        StartCoroutine(InputInviteCode(onCompleted));
        
    }

    IEnumerator InputInviteCode(Action<string> onCompleted)
    {
        // The keyboard is polled once per frame below, because done is a flag and there is no
        // event for it.
        TouchScreenKeyboard key = TouchScreenKeyboard.Open(Default, Type, false, Multiline, Secure);

        while (!key.done)
        {
            yield return null;
        }
        // Trimming happens before surrogate replacement. For example, with MaxLenght 5, "ab😀cdef"
        // becomes "ab cdef" and then "ab cd".
        key.text = key.text.Trim();
        key.text = ReplaceSurrogateChar(key.text);
        key.text = key.text.Substring(0, Mathf.Min(key.text.Length, MaxLenght));
        Close(key.text, onCompleted);
        yield return 0;
    }
    string ReplaceSurrogateChar(string source)
    {
        // Each surrogate pair becomes one space, and the scan restarts after every replacement, so
        // recursion depth equals the number of pairs.
        for (int i = 0; i < source.Length; i++)
        {
            if (char.IsSurrogate(source, i))
            {
                source = source.Remove(i, 2);
                source = source.Insert(i, " ");
                return ReplaceSurrogateChar(source);
            }
        }
        return source;
    }
    public void Close(string text,Action<string> onCompleted)
    {
        // Non-empty text shows the text label and hides the placeholder; empty or null text does
        // the reverse.
        if (!string.IsNullOrEmpty(text))
        {
            if (m_Text != null)
            {
                m_Text.gameObject.SetActive(true);
                m_Text.Text = text;
            }

            if (m_Placeholder != null)
            {
                m_Placeholder.gameObject.SetActive(false);
            }
        }
        else
        {
            if (m_Text != null)
            {
                m_Text.gameObject.SetActive(false);
            }

            if (m_Placeholder != null)
            {
                m_Placeholder.gameObject.SetActive(true);
            }
        }

        // The callback runs in both branches, including for an empty string.
        onCompleted(text);
    }
}
