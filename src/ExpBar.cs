/*
 * Draws an experience bar by scaling Bar on x to Current divided by Max, either at once or
 * animated with iTween. During the animation, iTween calls OnScaleUpdate on each step and
 * OnOperationComplete with the caller's action at the end.
 */
using System;
using UnityEngine;

/// <summary>
/// 経験値バー
/// </summary>
public class ExpBar : MonoBehaviour
{
	/// <summary>
	/// バーオブジェクト
	/// </summary>
	public Transform Bar;

	[SerializeField]
	private float current;
	/// <summary>
	/// 画面がスライドする速度
	/// </summary>
	public float Speed = 10.0f;

	/// <summary>
	/// Only the Max setter enforces a minimum of 1; writing this field directly bypasses that
	/// clamp.
	/// </summary>
	public float max = 100;
	public float Max
	{
		get
		{
			return max;
		}
		set
		{
			// 1以上
			max = Mathf.Clamp(value, 1, int.MaxValue);
		}
	}

	public float Current
	{
		get
		{
			return current;
		}
		set
		{
			// The value is clamped against max at the time it is set. Lowering Max later does not
			// reclamp it, so current 80 followed by Max 50 gives an x scale of 1.6.
			current = Mathf.Clamp(value, 0, max);
		}
	}

	/// <summary>
	/// 現在の状態を画面に反映する
	/// </summary>
	public void UpdateProgress()
	{
		// For example, current 25 with max 100 sets the x scale to 0.25.
		Bar.localScale = new Vector3(current / max, 1, 1);
	}

	/// <summary>
	/// 現在の状態を画面に反映する
	/// </summary>
	public void UpdateProgress(Action callback)
	{
		// Starts from the present scale and uses speed 0.5 instead of a fixed time, so the
		// duration grows with the distance to the new scale.
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", Bar.localScale,
			"to", new Vector3(current / max, 1, 1),
			"speed", 0.5,
			"easetype", iTween.EaseType.linear,
			"onupdate", "OnScaleUpdate",
			"oncomplete", "OnOperationComplete",
			"oncompleteparams", callback
			));
	}

	void OnScaleUpdate(Vector3 scale)
	{
		Bar.localScale = scale;
	}

	void OnOperationComplete(Action callback)
	{
		// A null callback is allowed and simply ends the animation.
		if (callback != null)
		{
			callback();
		}
	}


}
