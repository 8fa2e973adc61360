/*
 * A puzzle tile's grid column X, row Y, picture Number and sprite renderer.
 */
using UnityEngine;

public class PictureDetailEventItem : MonoBehaviour
{
    public int X;
    public int Y;

	public int Number;

	public SpriteRenderer Sprite;

}
