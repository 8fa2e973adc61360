/*
 * Holds a floor map as a flat row-major array of GridX by GridY cells, 42 by 24 by default.
 * GetGrid does no bounds check; IsValid does that separately.
 */
using UnityEngine;

public class FloorData
{
	public int[] Grids;
	#region 地圖編號
	public int GridX = 42;
	public int GridY = 24;
	#endregion
	public int GetGrid(int x, int y){
		return Grids[y * GridX + x];
	}
	public bool IsValid(int x, int y){
		return (x >= 0 && x < GridX && y >=0 && y < GridY); 
	}
}
