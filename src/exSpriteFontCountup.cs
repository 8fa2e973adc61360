/*
 * Animates a tk2d text mesh counting between two integers with iTween, writing each intermediate
 * value into the text.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class exSpriteFontCountup : MonoBehaviour
{
    private tk2dTextMesh Text;

	private void Awake()
    {
        Text = GetComponent<tk2dTextMesh>();
    }

    public void Countup(int to)
    {
        int from;
        // When the text is not an integer, TryParse leaves from at 0, so the count starts from
        // zero.
        int.TryParse(Text.text, out from);

        Countup(from, to);
    }

    public void Countup(int from, int to)
    {
        // The default duration is half a second.
        Countup(from, to, 0.5f);
    }

    public void Countup(int from, int to, float time)
    {
        // iTween sends each intermediate int to OnCountUpdate by name.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", from,
            "to", to,
            "time", time,
            "onupdate", "OnCountUpdate"
            ));
    }

    private void OnCountUpdate(int value)
    {
        Text.text = value.ToString();
    }
}
