using System;
using UnityEngine;

/// <summary>
/// ボタンのスタイル管理
/// </summary>
[Serializable]
public class ButtonImageInfo
{
	/// <summary>
	/// ボタン画像
	/// </summary>
	public tk2dSpriteAnimationClip Images;
	/// <summary>
	/// 通常時
	/// </summary>
	public int Normal = 0;
	/// <summary>
	/// 押下時
	/// </summary>
	public int Pressed = 1;
	/// <summary>
	/// 無効時
	/// </summary>
	public int Disable = 2;
}

/// <summary>
/// ボタンの状態により
/// 挙動を変えたください
/// </summary>
public class ButtonStyle : ScriptableObject
{
	/// <summary>
	/// 画像を有効にする？
	/// </summary>
	public bool EnableImage;
	public ButtonImageInfo ImageInfo;

	/// <summary>
	/// 大きさを有効化する？
	/// </summary>
	public bool EnableScale;
	/// <summary>
	/// 通常の大きさ
	/// </summary>
	public Vector3 NormalScale;
	[Serializable]
	public class ButtonScaleTween
	{
		/// <summary>
		/// ITweenを使って制御しますか？
		/// </summary>
		public bool Enable;
		public float time;
		public iTween.EaseType easeType;
	}
	/// <summary>
	/// 通常時のiTween設定
	/// </summary>
	public ButtonScaleTween NormalScaleTween;
	/// <summary>
	/// 押下時の大きさ
	/// </summary>
	public Vector3 PressedScale;
	/// <summary>
	/// 押下時のTween情報
	/// </summary>
	public ButtonScaleTween PressedScaleTween;

	/// <summary>
	/// 位置制御を有効にする？
	/// </summary>
	public bool EnablePosition;
	/// <summary>
	/// 通常時の位置
	/// </summary>
	public Vector3 NormalPosition;
	/// <summary>
	/// 押下時の位置
	/// </summary>
	public Vector3 PressedPosition;

	/// <summary>
	/// 押下時に音を鳴らす
	/// </summary>
	public string OnPressedPlay;

	/// <summary>
	/// 色アニメを有効化
	/// </summary>
	public bool EnableColor;
	/// <summary>
	/// 通常時の色
	/// </summary>
	public Color NormalColor;
	/// <summary>
	/// 押下時の色
	/// </summary>
	public Color PressedlColor;

	// 効果音
	public Sounds onPressedPlay;
	
	/// <summary>
	/// Runs when the asset loads. Enum.Parse is case-sensitive and throws if the name matches no
	/// Sounds member. Empty text leaves the default.
	/// </summary>
	void OnEnable()
	{
		if (!string.IsNullOrEmpty(OnPressedPlay))
		{
			onPressedPlay = (Sounds)Enum.Parse(typeof(Sounds), OnPressedPlay);
		}
	}

	/// <summary>
	/// ボタン状態を変える
	/// </summary>
	/// <param name="button"></param>
	/// <param name="pressed"></param>
	public void SetButtonState(ButtonBase button, bool pressed, bool user)
	{
		// The press sound lives inside this branch, so it plays only when EnableScale is on.
		if (EnableScale)
		{
			if (pressed)
			{
				// Tweens localScale ("islocal"). With Enable off the scale snaps at once.
				if (PressedScaleTween.Enable)
				{
					// 大きさ制御
					iTween.ScaleTo(button.gameObject, iTween.Hash(
						"scale", PressedScale,
						"time", PressedScaleTween.time,
						"easetype", PressedScaleTween.easeType,
						"islocal", true
						));
				}
				else
				{
					button.transform.localScale = PressedScale;
				}
			}
			else
			{
				if (NormalScaleTween.Enable)
				{
					iTween.ScaleTo(button.gameObject, iTween.Hash(
						"scale", NormalScale,
						"time", NormalScaleTween.time,
						"easetype", NormalScaleTween.easeType,
						"islocal", true
						));
				}
				else
				{
					button.transform.localScale = NormalScale;
				}
			}

			// 押下時に音を鳴らす
			if (pressed && onPressedPlay != Sounds.None)
			{
				GameManager.Sound.PlaySE(onPressedPlay);
			}
		}

		// Position always snaps; it has no tween.
		if (EnablePosition)
		{
			// 位置制御
			button.transform.localPosition = pressed ? PressedPosition : NormalPosition;
		}

		if (EnableColor)
		{
			if (pressed)
			{
				// EnableColor requires a tk2dBaseSprite on the button.
				button.GetComponent<tk2dBaseSprite>().color = PressedlColor;
			}
			else
			{
				button.GetComponent<tk2dBaseSprite>().color = NormalColor;
			}
		}
	}
}
