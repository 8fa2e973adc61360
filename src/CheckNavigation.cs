/*
 * Stores a Direction, which defaults to Back, and grid coordinates X and Y, which start at -1.
 */
using UnityEngine;


public class CheckNavigation : MonoBehaviour
{
	public Directions Direction = Directions.Back;

	public int X = -1;
	public int Y = -1;
}
