using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Floor grids read from Resources/floors on first use: floor1 to floor4 and floorb1 at indices 0 to 4.
/// </summary>
public class FloorTable
{
	static readonly string[] Names = { "floor1", "floor2", "floor3", "floor4", "floorb1" };
	List<FloorData> datas;

	public List<FloorData> Datas
	{
		get {
			// Loaded lazily: MasterDatas creates this table in a field initializer.
			if(datas == null){
				datas = new List<FloorData>();
				foreach(string name in Names){
					FloorData floor = new FloorData();
					List<List<string>> rows = new CsvReader(new StringBuilder(Resources.Load<TextAsset>("floors/" + name).text)).ReadToEnd();
					floor.Grids = new int[floor.GridX * floor.GridY];
					for(int y = 0; y < floor.GridY; y++){
						for(int x = 0; x < floor.GridX; x++){
							floor.Grids[y * floor.GridX + x] = int.Parse(rows[y][x]);
						}
					}
					datas.Add(floor);
				}
			}
			return datas;
		}
	}
}
