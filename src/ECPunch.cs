/*
 * Holds a style type, a duration and a 3D amount.
 */
using System;
using UnityEngine;

public class ECPunch : MonoBehaviour
{
	public ECStyleTypes Type;
	
	public float Duration;

	public Vector3 Amount;
}
