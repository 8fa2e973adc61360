/*
 * Moves Point by device tilt every frame, adding the tilt to its current position and then pulling
 * the result back inside a circle of Radius around the local origin, keeping its z.
 */
using System;
using UnityEngine;

public class GravityChecker : MonoBehaviour
{
	public float SensitivityX;
	public float SensitivityY;
	public float OffsetY;

	/// <summary>
	/// 慣性の影響を受ける点
	/// </summary>
	public GameObject Point;

	/// <summary>
	/// 半径
	/// </summary>
	public float Radius = 64;

	void Update()
	{
		// 慣性により移動する値を計算
		var calc = Point.transform.localPosition + new Vector3(
			Input.acceleration.x * SensitivityX,
			Input.acceleration.y * SensitivityY + OffsetY
			);
		
		// 慣性により移動する値をベクトルで計算
		var vector = new Vector2(0, 0) - new Vector2(calc.x, calc.y);
		// vector points from calc toward the origin, and scaling by -r flips it back, so the
		// result lies along calc but is cut to at most Radius. For example, calc (30, 40) with
		// Radius 25 gives (15, 20).
		vector.Normalize();

		// 半径を超えないように切捨て
		var r = Mathf.Min(Vector2.Distance(new Vector2(0, 0), calc), Radius);

		// 切捨てた長さで新しい位置を計算
		var result = new Vector2(0, 0) + vector * -r;

		// Vector2をVector3に
		Point.transform.localPosition = new Vector3(
			result.x,
			result.y,
			Point.transform.localPosition.z
			);
	}
}
