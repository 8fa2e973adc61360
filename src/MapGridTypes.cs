/// <summary>
/// Integer codes for map grid cells: block, space, stairs up and down, and their not-allowed stair
/// variants.
/// </summary>
public class MapGridTypes 
{
	#region 地格編號
	public const int Block = 0;
	public const int Space = 1;

	public const int Upstairs = 8;
	public const int DownStairs = 9;

	//不能轉到　一、二樓
	public const int CanNotUpstairs = 18;
	public const int CanNotDownStairs = 19;
	#endregion
}
