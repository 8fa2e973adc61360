/*
 * Keeps this object 10 units along negative z from its parent's origin every frame, even in the
 * editor.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[ExecuteInEditMode]
public class ECEventLayer : MonoBehaviour
{
	void Update()
	{
		this.transform.localPosition = Vector3.back * 10;
	}
}
