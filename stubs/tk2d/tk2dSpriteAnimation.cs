// Stand-in for the 2D Toolkit (tk2d) plug-in's sprite animation types (tk2dSpriteAnimator, tk2dSpriteAnimation, tk2dSpriteAnimationClip): clips of sprite names stepped over time onto the object's sprite.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name;
    public float fps = 30f;
    public string[] frames = new string[0]; // sprite names
    public WrapMode wrapMode;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    public int DefaultClipId;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }
    public float ClipTimeSeconds { get; private set; }
    public bool IsPlaying { get; private set; }

    void Start()
    {
        if (Library != null && DefaultClipId < Library.clips.Length)
        {
            CurrentClip = Library.clips[DefaultClipId];
            IsPlaying = true;
            UpdateAnimation(0f);
        }
    }

    public virtual void LateUpdate() { UpdateAnimation(Time.deltaTime); }

    /// <summary>Advances the clip time and shows the frame it falls on; a Once clip stops on its last frame.</summary>
    public void UpdateAnimation(float deltaTime)
    {
        if (!IsPlaying) return;
        ClipTimeSeconds += deltaTime;
        int count = CurrentClip.frames.Length, frame = (int)(ClipTimeSeconds * CurrentClip.fps);
        if (CurrentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && frame >= count)
        {
            frame = count - 1;
            IsPlaying = false;
        }
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite != null) sprite.SetSprite(CurrentClip.frames[frame % count]);
    }
}
