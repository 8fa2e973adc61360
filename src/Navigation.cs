/*
 * Tracks the player's grid position, facing, floor and scene, loads them from Persistence with
 * defaults, and moves through the grid of MasterDatas.Floors[CurrentFloor]. Forward steps one cell
 * the way the player faces, CheckForward tests a run of cells without moving, Back steps the
 * opposite way, and Rotate changes facing. Cell value 1 is the only value that can be entered, and
 * 0 always blocks.
 */
using UnityEngine;

public class Navigation : Singleton<Navigation>
{
		public int CurrentX;
		public int CurrentY;
		public int CurrentFloor;
		public string CurrentSource;
		public Directions CurrentDirection;
		public string CurrentScene;

		public void Load ()
		{
				// Defaults when nothing is saved: x 10, y 3, floor 3, scene "room_f", facing Right
				// and an empty source.
				CurrentX = Persistence.GetValue<int> (SaveKeys.CurrentX, 10);
				CurrentY = Persistence.GetValue<int> (SaveKeys.CurrentY, 3);
				CurrentScene = Persistence.GetValue<string> (SaveKeys.CurrentScene, "room_f");
				CurrentSource = Persistence.GetValue<string> (SaveKeys.CurrentSource, string.Empty);
				CurrentDirection = Persistence.GetValue<Directions> (SaveKeys.CurrentDirection, Directions.Right);
				CurrentFloor = Persistence.GetValue<int> (SaveKeys.CurrentFloor, 3);
		}
	
		public int Forward ()
		{
				// CurrentFloor is a list index, so a value outside Floors makes the indexer throw
				// ArgumentOutOfRangeException.
				FloorData floor = MasterDatas.Floors [CurrentFloor];

				int xMove = 0;
				int yMove = 0;
	
				// Forward lowers y, Back raises y, Left lowers x and Right raises x. Any other
				// Directions value leaves both at 0 and tests the current cell.
				if (CurrentDirection == Directions.Forward) {
						xMove = 0;
						yMove = -1;
				} else if (CurrentDirection == Directions.Back) {
						xMove = 0;
						yMove = 1;
				} else if (CurrentDirection == Directions.Left) {
						xMove = -1;
						yMove = 0;
				} else if (CurrentDirection == Directions.Right) {
						xMove = 1;
						yMove = 0;
				}
		
				// Returns 0 for an out-of-bounds cell or a 0 cell. A cell of 1 moves the player,
				// saves x and y, and returns 1. Any other value is returned without moving, so the
				// caller can act on it. Example: at (10,3) facing Right, a 1 at (11,3) moves the
				// player there and returns 1.
				if (floor.IsValid (CurrentX + xMove, CurrentY + yMove)) {
						int type = floor.GetGrid (CurrentX + xMove, CurrentY + yMove);
						if (type != 0) {
								if (type == 1) {
										CurrentX += xMove;
										CurrentY += yMove;
				
										Persistence.SetValue (SaveKeys.CurrentX, CurrentX);
										Persistence.SetValue (SaveKeys.CurrentY, CurrentY);
				
										Persistence.Save ();
								}
				
								return type;
						}
				}
				return 0;
		}

		public bool CheckForward (int mass)
		{
				FloorData floor = MasterDatas.Floors [CurrentFloor];
		
				if (mass == 0) {
						return false;
				}

				int posX = CurrentX;
				int posY = CurrentY;

				// Walks mass cells from a copy of the position and returns true only if every cell
				// is in bounds and equals 1. For example, mass 2 facing Forward from (10,3) checks
				// (10,2) and then (10,1). A mass of 0 returns false, while a negative mass skips
				// the loop and returns true.
				for (int i = 0; i < mass; i++) {
						int xMove = 0;
						int yMove = 0;
			
						if (CurrentDirection == Directions.Forward) {
								xMove = 0;
								yMove = -1;
						} else if (CurrentDirection == Directions.Back) {
								xMove = 0;
								yMove = 1;
						} else if (CurrentDirection == Directions.Left) {
								xMove = -1;
								yMove = 0;
						} else if (CurrentDirection == Directions.Right) {
								xMove = 1;
								yMove = 0;
						}

						if (floor.IsValid (posX + xMove, posY + yMove)) {
								int type = floor.GetGrid (posX + xMove, posY + yMove);
								if (type == 1) {
										posX = posX + xMove;
										posY = posY + yMove;
								} else {
										return false;
								}
						} else {
								return false;
						}
				}
				return true;
		}

		public bool Back ()
		{
				FloorData floor = MasterDatas.Floors [CurrentFloor];
		
				int xMove = 0;
				int yMove = 0;
		
				if (CurrentDirection == Directions.Forward) {
						xMove = 0;
						yMove = 1;
				} else if (CurrentDirection == Directions.Back) {
						xMove = 0;
						yMove = -1;
				} else if (CurrentDirection == Directions.Left) {
						xMove = 1;
						yMove = 0;
				} else if (CurrentDirection == Directions.Right) {
						xMove = -1;
						yMove = 0;
				}
		
				// Back uses the reversed offsets and moves only onto cells of 1. Unlike Forward,
				// it does not persist the new position; Save does that.
				if (floor.IsValid (CurrentX + xMove, CurrentY + yMove) && floor.GetGrid (CurrentX + xMove, CurrentY + yMove) == 1) {
						CurrentX += xMove;
						CurrentY += yMove;
						return true;
				}
		
				return false;
		}

		public void Rotate (Directions direction)
		{
				CurrentDirection = direction;
		
				Persistence.SetValue (SaveKeys.CurrentDirection, CurrentDirection);
				Persistence.Save ();
		}

		/// <summary>
		/// Writes x, y and direction only; floor, scene and source are not saved here.
		/// </summary>
		public void Save ()
		{
				Persistence.SetValue (SaveKeys.CurrentX, CurrentX);
				Persistence.SetValue (SaveKeys.CurrentY, CurrentY);
				Persistence.SetValue (SaveKeys.CurrentDirection, CurrentDirection);
				Persistence.Save ();
		}
}
