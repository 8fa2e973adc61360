/*
 * Animates a floating count label and then removes it. The text fades in over half a second while
 * the object rises 100 units, stays visible, fades out, and the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class CoinCountEffect : MonoBehaviour
{
    public tk2dTextMesh Count;

    void Start()
    {
        StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", new Color(1, 1, 1, 0),
            "to", Color.white,
            "onupdate", "OnColorUpdate",
            "time", 0.5f));

        iTween.MoveAdd(gameObject, iTween.Hash("y", 100, "easetype", iTween.EaseType.easeOutExpo,
            "time", 1.0f));
        // At two seconds the one-second rise is done and the text has been fully visible for 1.5
        // seconds.
        yield return new WaitForSeconds(2.0f);
        iTween.ValueTo(gameObject, iTween.Hash("from", Color.white,
            "to", new Color(1, 1, 1, 0),
            "onupdate", "OnColorUpdate",
            "time", 0.5f));

        // Waiting one second covers the 0.5-second fade-out, so the object is destroyed only after
        // the text is transparent.
        yield return new WaitForSeconds(1.0f);
        Destroy(gameObject);
    }

    //變色
    void OnColorUpdate(Color color)
    {
        Count.color = color;
    }
}
