/*
 * Image-backed node holding blend settings, an anti-alias switch and a frame animation
 * description.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class CCSprite : CCNode
{
    public GLenum[] BlendFunc;

    public bool AntiAlias = false;

    public CCAnimation Animation;
}

[System.Serializable]
public class CCAnimation
{
    public Object[] Frames;

    public float Delay;
}
