/*
 * Asset that only stores font and text styling settings for other code to read; it has no behavior
 * of its own.
 */
using UnityEngine;

public class FontObject : ScriptableObject
{
    public Font FontFile;
    public tk2dFont BitmapFont;

    public Vector2 FontScale;

    public Color TopColor;

    public Color BottomColor;

    public int CharSize;

    public int FontSize;

    public Color FontColor;
}
