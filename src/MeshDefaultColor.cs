/*
 * At Start, sets the MeshRenderer's material color to _Color, which is white by default.
 */
using UnityEngine;

public class MeshDefaultColor : MonoBehaviour 
{
	public Color _Color = Color.white;
	void  Start () 
	{
		this.GetComponent<MeshRenderer>().material.color = _Color;
	}
}
