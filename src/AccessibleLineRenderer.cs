/*
 * Keeps a list of vertices in step with the sibling LineRenderer, and only in the editor, because
 * the component removes itself once play starts. While the left mouse button is held over the
 * editor GUI, the mouse point is compared with the last vertex, and a new vertex is added when it
 * lies farther away than PointSpace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[ExecuteInEditMode]
public class AccessibleLineRenderer : MonoBehaviour
{
	public bool ShowHandle;
	public int PointSpace = 10;
	public List<Vector3> vertices;
	public object EditorObject;

	void Start()
	{
		if (Application.isPlaying)
		{
			// Removing the component at play time means the OnGUI drawing below only ever runs in
			// edit mode.
			Destroy(this);
		}
	}

	/// <summary>
	/// 指定インデックスのポジションを設定
	/// </summary>
	/// <param name="index"></param>
	/// <param name="position"></param>
	public void SetPosition(int index, Vector3 position)
	{
		// The renderer's vertex count is set from the list count first, so index must already
		// exist in vertices for both the list write and the renderer write.
		UpdateVertexCount();
		vertices[index] = position;
		GetComponent<LineRenderer>().SetPosition(index, position);
	}

	/// <summary>
	/// 頂点数の更新
	/// </summary>
	public void UpdateVertexCount()
	{
		GetComponent<LineRenderer>().SetVertexCount(vertices.Count);
	}

	/// <summary>
	/// 指定インデックスにあるポジション情報を獲得
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public Vector3 GetPosition(int index)
	{
		return vertices[index];
	}

	public List<Vector3> Positions { get { return vertices; } }

	void OnGUI()
	{
		// Drawing only extends a line that already has at least two points, and the last point is
		// the anchor for the spacing check.
		if (Positions.Count > 1 && Input.GetMouseButton(0))
		{
			var p = Positions[Positions.Count - 1];
			var hit = Camera.main.ScreenToWorldPoint(Event.current.mousePosition);
			hit.y *= -1.0f;

			// The last point is stored relative to the transform, so the transform position is
			// added back before a 2D comparison with the world hit. For example, with PointSpace
			// 10, a hit 12 units away adds a point.
			if (Vector2.Distance(p + transform.position, hit) > PointSpace)
			{
				// The world point is appended only to grow the list. SetPosition then overwrites
				// it with the position relative to the transform, with z left at 0.
				Positions.Add(hit);
				SetPosition(Positions.Count - 1, new Vector3(
					hit.x - transform.position.x,
					hit.y - transform.position.y
					));
			}
		}
	}
}
