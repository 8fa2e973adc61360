/*
 * While the attached Animation plays, copies the animated Value color each frame into the tk2d
 * text mesh and sprite when present, or only its alpha when AlphaOnly is set.
 */
using UnityEngine;

/// <summary>
/// exSprite: 背景色アニメ
/// </summary>
public class exSpriteColorAnimation : MonoBehaviour
{

	tk2dBaseSprite Sprite;
	tk2dTextMesh SpriteFont;
	public bool AlphaOnly;

	/// <summary>
	/// 変化した値
	/// </summary>
	[HideInInspector]
	public Color Value = Color.white;

	void Start()
	{
		Sprite = GetComponent<tk2dBaseSprite>();
		SpriteFont = GetComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// LateUpdate runs after the Animation has written Value for the frame, so the newest color is
	/// the one applied.
	/// </summary>
	void LateUpdate()
	{
		// An Animation component is required, or this line throws.
		if (GetComponent<Animation>().isPlaying)
		{
			if (SpriteFont != null)
			{
				// With AlphaOnly, each color keeps its own rgb and takes only Value.a; this is
				// done for both text colors.
				SpriteFont.color = AlphaOnly ?
					new Color(SpriteFont.color.r, SpriteFont.color.g, SpriteFont.color.b, Value.a) : Value;
				SpriteFont.color2 = AlphaOnly ?
					new Color(SpriteFont.color2.r, SpriteFont.color2.g, SpriteFont.color2.b, Value.a) : Value;
			}

			if (Sprite != null)
			{
				Sprite.color = AlphaOnly ?
					new Color(Sprite.color.r, Sprite.color.g, Sprite.color.b, Value.a) : Value;
			}
		}
	}
}
