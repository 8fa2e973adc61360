/*
 * Runs a sliding picture puzzle of GridY rows by GridX columns, where the number Ana marks the
 * empty cell. Initialize loads the tile order into UserData and builds PuzzleItems from it. A
 * click slides the clicked tile, and every tile between it and the gap, one step toward the gap.
 * ReFormatMatrix then re-places the tiles by their own X and Y, rewrites UserData, checks it
 * against Answer, and the order is saved. UserData and Answer are both row-major with one entry
 * per cell.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class PictureDetailEventData : ECDetailEventData
{
    public int GridX ;
    public int GridY ;

    public Vector2 GridSize ;
    public Transform PuzzleItemParent;
    public PictureDetailEventItem PuzzleItemPrefab;

    /// <summary>
    /// Indexed [row, column]; the empty cell holds null.
    /// </summary>
    public PictureDetailEventItem[,] PuzzleItems;
	public int[] Stage;
	public List<int> UserData;
	public int[] Answer ;
    public tk2dSpriteAnimation SpriteAnimation;
	public Sprite[] Textures;

	public float startX;
	public float startY;
	public float Space;
	/// <summary>
	/// The number marking the empty cell in UserData; no tile object is created for it.
	/// </summary>
	public int Ana;
    public override void Initialize()
    {
        base.Initialize();
        LoadGame();
        CreateMatrix();
    }

    public void LoadGame()
    {
		// UserData starts as a copy of Stage. It is replaced by the parsed string whenever
		// GetValue returns a non-empty one.
		UserData.Clear ();
		UserData.AddRange (Stage);

        var data = Persistence.GetValue<string>(SaveKeys.PictureGameData,"1,14,5,3,0,2,9,6,8,11,12,7,13,4,10,15");
        if (!string.IsNullOrEmpty(data))
        {
            // The string must hold GridX * GridY comma-separated numbers, since CreateMatrix reads
            // one entry per cell.
            UserData = data.Split(',').ToList().ConvertAll(Convert.ToInt32);
        }
    }

    public void CheckCompleted()
    {
		int index = 0;
		bool didSolve = true;
		for (int y=0;y<GridY;y++)
		{
			for (int x=0;x<GridX;x++)
			{
				if(PuzzleItems[y,x] != null)
				{
					// Only occupied cells are compared, so the Answer entry at the gap's index is
					// never checked.
					didSolve &= Answer[index] == PuzzleItems[y,x].Number;
				}
				index += 1;
			}
		}
        if (didSolve)
        {
            Unlock(false);
        }
    }

    public void SaveGame()
    {
        Persistence.SetValue(SaveKeys.PictureGameData, string.Join(",", UserData.ConvertAll<string>(i => i.ToString()).ToArray()));
    }

    public void CreateMatrix()
    {
        PuzzleItemParent.Clear();

        PuzzleItems = new PictureDetailEventItem[GridY, GridX];
		// Centers the grid on the parent. With GridX 4, GridSize.x 100 and Space 10, startX is 440
		// / -2 + 55 = -165, giving columns at -165, -55, 55 and 165. startY mirrors this, with row
		// 0 at the top.
		startX = (GridX * GridSize.x + GridX * Space) / -2 + (Space + GridSize.x) / 2;
        startY = (GridY * GridSize.y + GridY * Space) / 2 + (Space + GridSize.y) / -2;
		int index = 0;
        for (int y = 0; y < GridY; y++)
        {
            for (int x = 0; x < GridX; x++)
            {
				if( UserData[index] != Ana )
                {
					var item = GameManager.Instantiate<PictureDetailEventItem>(PuzzleItemPrefab);
					item.transform.SetParent(PuzzleItemParent);
					// GetPosition steps by GridSize plus Space, as startX and startY count them.
					item.transform.localPosition = GetPosition(y,x);
					item.GetComponent<BoxCollider2D> ().size = new Vector2 (GridSize.x,GridSize.y);
					// Textures is indexed by tile number, so it needs an entry for every number
					// that appears in UserData.
					item.Sprite.sprite = (Textures[UserData[index]]);
					item.Number = UserData [index];
					item.X = (x);
					item.Y = (y);
					PuzzleItems[y, x] = (item);
                }

				index += 1;
            }

        }
		
    }

	public Vector3 GetPosition(int y,int x){
		return new Vector3(x * (GridSize.x + Space) + startX, -y * (GridSize.y + Space) + startY);
	}
    protected override void Update()
    {
		
		if (Input.GetMouseButtonDown(0))
        {
			Vector2 uiWorldPoint = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
			// The click is tested with a 2D raycast at its point in UI-camera world space, which
			// relies on the BoxCollider2D sized in CreateMatrix.
			RaycastHit2D hit = Physics2D.Raycast( uiWorldPoint,Vector3.zero);
			if(hit.collider != null)
			{
				var item = hit.collider.gameObject.GetComponent<PictureDetailEventItem>();
				if(item != null)
				{
					MovePuzzleItem(item);
					GameManager.Sound.PlaySE (Sounds.se_slide);
					// The order is saved after every tile hit, even when the tile had no gap in
					// line and did not move.
					SaveGame();
				}
			}
        }
    }

	/// <summary>
	/// Scans for the gap in this order: down the column, up the column, right along the row, then
	/// left along the row. The first scan that finds a gap moves the tiles. If none finds one,
	/// nothing changes and ReFormatMatrix is not called.
	/// </summary>
	private void MovePuzzleItem(PictureDetailEventItem item)
	{
		bool didFindValdData = false;
		int deltaY = 0;
		
		// The scan starts on the clicked tile itself, so deltaY counts that tile plus every tile
		// before the gap. Example: clicking (x 1, y 0) with a tile at row 1 and the gap at row 2
		// gives deltaY 2.
		for (int y = item.Y; y < GridY; y++)
		{
			if (PuzzleItems [y, item.X] == null) 
			{
				didFindValdData = true;
				break;
			}
			deltaY += 1;
		}
		
		if (didFindValdData == true) 
		{
			for (int y = (item.Y + deltaY-1); y >= item.Y; y--)
			{
				// Only each tile's own Y changes here, working from the tile nearest the gap back
				// to the clicked one. PuzzleItems keeps the old layout until ReFormatMatrix
				// re-places the tiles.
				PuzzleItems [y, item.X].Y += 1;
				PictureDetailEventItem movedItem = PuzzleItems [y,item.X];
				// Each moved tile glides over 0.5 seconds to the local position for its new cell.
				iTween.MoveTo (movedItem.gameObject, iTween.Hash ("position", GetPosition (movedItem.Y,movedItem.X), "islocal", true, "time", 0.5));
				
			}
			
			ReFormatMatrix ();
			return;
		}
		
		deltaY = 0;
		for (int y = item.Y; y >= 0; y--)
		{
			if (PuzzleItems [y, item.X] == null) 
			{
				didFindValdData = true;
				break;
			}
			deltaY += 1;
			
		}
		
		if (didFindValdData == true) 
		{
			var tempY = item.Y;
			// Moves the tiles from just below the gap through the clicked tile up by one row.
			for (int y=item.Y-(deltaY-1); y<=item.Y; y++)
			{
				PuzzleItems [y, item.X].Y -= 1;
				PictureDetailEventItem movedItem = PuzzleItems [y,item.X];
				iTween.MoveTo (movedItem.gameObject, iTween.Hash ("position", GetPosition (movedItem.Y,movedItem.X), "islocal", true, "time", 0.5));
				tempY -= 1;
			}
			
			ReFormatMatrix ();
			return;
		}
		
		didFindValdData = false;
		int deltaX = 0;
		
		for (int x= item.X; x < GridX; x++)
		{
			if (PuzzleItems [item.Y, x] == null) 
			{
				didFindValdData = true;
				break;
			}
			deltaX += 1;
		}
		
		if (didFindValdData == true) 
		{
			for (int x=(item.X + deltaX-1); x >= item.X; x--)
			{
				PuzzleItems [item.Y, x].X += 1;
				PictureDetailEventItem movedItem = PuzzleItems [item.Y, x];
				iTween.MoveTo (movedItem.gameObject, iTween.Hash ("position", GetPosition (movedItem.Y,movedItem.X), "islocal", true, "time", 0.5));
			}
			
			ReFormatMatrix ();
			return;
		}
		
		deltaX = 0;
		for (int x=item.X; x >= 0; x--)
		{
			if (PuzzleItems [item.Y, x] == null) 
			{
				didFindValdData = true;
				break;
			}
			deltaX += 1;
		}
		
		if (didFindValdData == true) 
		{
			// Moves the tiles from just right of the gap through the clicked tile left by one
			// column.
			for (int x=item.X-(deltaX-1); x <= item.X; x++)
			{
				PuzzleItems [item.Y, x].X -= 1;
				PictureDetailEventItem movedItem = PuzzleItems [item.Y,x];
				iTween.MoveTo (movedItem.gameObject, iTween.Hash ("position", GetPosition (movedItem.Y,movedItem.X), "islocal", true, "time", 0.5));
			}
			ReFormatMatrix ();
			return;
		}
	}

	/// <summary>
	/// 削掉nil
	/// </summary>
	public void ReFormatMatrix()
	{
		// Collects every tile, clears the grid and puts each tile back at its own X and Y, so the
		// array matches the coordinates changed by MovePuzzleItem.
		List<PictureDetailEventItem> listChar = new List<PictureDetailEventItem>();
		for (int i=0; i<GridY; i++) 
		{
			for(int j=0;j<GridX;j++)
			{
				listChar.Add (PuzzleItems [i,j]);
			}
		}

		for (int y = 0; y < GridY; y++)
		{
			for (int x = 0; x < GridX; x++)
			{
				PuzzleItems [y, x] = null;
			}
		}
		foreach (PictureDetailEventItem item in listChar)
		{
			if (item != null)
			{
				PuzzleItems [item.Y, item.X] = item;
			}
		}
		// Rewrites UserData row-major, with Ana at empty cells. This is the order SaveGame stores
		// and LoadGame reads back.
		int index = 0;
		for (int y = 0; y < GridY; y++)
		{
			for (int x = 0; x < GridX; x++)
			{
				if (PuzzleItems [y,x] != null) {
					UserData [index] = PuzzleItems [y,x].Number;
				} else {
					UserData [index] = Ana;
				}
				index += 1;
			}
		}

		CheckCompleted ();
	}
}
