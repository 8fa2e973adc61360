/*
 * Runs a lights-out puzzle on a GridY by GridX board of PushButtonItem tiles. Tapping a tile flips
 * it and its four orthogonal neighbours, and the puzzle is solved when every tile matches Answer.
 * On first creation, the board starts from Answer and is scrambled by three or four random taps;
 * later loads restore the saved on/off pattern. Each tap saves the pattern. Unlock blocks further
 * clicks while a coroutine waits one second before completing.
 */
using UnityEngine;
using System.Collections;
using System;

using System.Linq;
using System.Collections.Generic;

public class PushButtonDetailEventData : ECDetailEventData
{
    /// <summary>
    /// One entry per tile in row-major order, with 1 meaning lit. Its length must cover GridX *
    /// GridY, for example 25 for a 5 by 5 board.
    /// </summary>
    public int[] Answer = new int[] { 0, 0, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0 };
    public int GridX ;
    public int GridY ;
    public Vector2 GridSize ;

    public Transform ItemParent;
    public PushButtonItem PushButtonItemPrefab;

    public PushButtonItem[,] Items;
    
    public bool IsCompleting;
    public bool IsCompleted;

    public override void OnCreate()
    {
        base.OnCreate();
        CreateMatrix();
    }
    #region 創建

    /// <summary>
    /// 創建地圖
    /// </summary>
    public void CreateMatrix()
    {
        ItemParent.Clear();

        Items = new PushButtonItem[GridY, GridX];
        // Centers the board on the parent: with GridX 5 and GridSize.x 100, startX is -250 + 50 =
        // -200, so columns run from -200 to 200.
        float startX = GridSize.x * GridX / -2 + GridSize.x / 2;
        float startY = GridSize.y * GridY / 2 - GridSize.y / 2;
        for (int y = 0; y < GridY; y++)
        {
            for (int x = 0; x < GridX; x++)
            {
                PushButtonItem item = GameManager.Instantiate<PushButtonItem>(PushButtonItemPrefab);
                item.transform.SetParent(ItemParent);
                item.transform.localPosition = new Vector3(x * GridSize.x + startX, -y * GridSize.y + startY);
                ((BoxCollider)item.GetComponent<Collider>()).size = new Vector3(GridSize.x, GridSize.y, 1);
                item.IsOn = (false);
                item.X = x;
                item.Y = y;
                Items[y, x] = (item);
            }
        }

        // An empty save string means no board has been stored yet, which triggers the scramble
        // branch.
        var data = Persistence.GetValue<string>(SaveKeys.PushButtonData);
        if (string.IsNullOrEmpty(data))
        {
            // Lights exactly the Answer tiles, so the scramble below starts from the solved state.
            foreach (PushButtonItem item in Items)
            {
                int index = item.Y * GridX + item.X;
                if (Answer[index] == 1)
                {
                    item.IsOn = (true);
                }
            }

            List<int[]> temp = new List<int[]>();
            // Each pass walks the tiles row by row and picks each one with a 4-in-10 chance, since
            // Range(0, 10) gives 0 to 9 and only 6 to 9 pass. A pass stops at four picks, and any
            // pass with fewer than three picks is discarded and retried.
            while (true)
            {
                temp.Clear();
                foreach (PushButtonItem item in Items)
                {
                    if (UnityEngine.Random.Range(0, 10) > 5)
                        temp.Add(new int[]{item.X, item.Y});
                    if (temp.Count >= 4)
                        break;

                    
                }

                if (temp.Count >= 3)
                    break;
            }
            
            // Shuffles the picks with a Fisher–Yates pass, swapping each index from the last down
            // to 1 with a random earlier or equal index.
            for (int i = temp.Count-1; i > 0; i--)
            {
                int r = UnityEngine.Random.Range(0, i+1);
                int[] tmp = temp[r];
                temp[r] = temp[i];
                temp[i] = tmp;
            }
            string log = string.Empty;
            foreach (int[] item in temp)
            {
                // Each temp entry is {x, y}, while Items is indexed [y, x].
                ChangeLightState(Items[item[1], item[0]]);
                // Logs each scramble tap with 1-based coordinates.
                log += "x:" + (item[0]+1) + " y:" + (item[1]+1) + "\n";
            }

            // Saving here makes the next CreateMatrix take the saved-data branch instead of
            // scrambling again.
            SaveGame();
            UnityEngine.Debug.Log(log);
            
        }
        else
        {
            // Parses the comma list that SaveGame writes. Only entries equal to 1 light a tile;
            // every other tile stays off from its creation.
            List<int> datas = data.Split(',').ToList().ConvertAll(Convert.ToInt32);
            foreach (PushButtonItem item in Items)
            {
                int index = item.Y * GridX + item.X;
                if (datas[index] == 1)
                {
                    item.IsOn = (true);
                }
            }
        }
    }

    public void SaveGame()
    {
        // Stores one 0 or 1 per tile at the index y * GridX + x, joined by commas.
        int[] newDatas = new int[GridX * GridY];
        foreach (PushButtonItem item in Items)
        {
            int index = item.Y * GridX + item.X;
            newDatas[index] = item.IsOn ? 1 : 0;
        }

        Persistence.SetValue(SaveKeys.PushButtonData, string.Join(",", newDatas.ToList().ConvertAll<string>(i => i.ToString()).ToArray()));
    }

    #endregion
    protected override void Update()
    {

        // Clicks are ignored once Unlock has set IsCompleting.
        if (!IsCompleting && Input.GetMouseButtonDown(0))
        {
            // click pushButton
            Ray ray = GameManager.Display.UICamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Uses a 3D physics raycast from the UI camera, which matches the 3D BoxCollider sized
            // in CreateMatrix.
            if (Physics.Raycast(ray, out hit))
            {
                var item = hit.collider.gameObject.GetComponent<PushButtonItem>();
                if (item != null)
                {
                    TapLight(item);
                }
            }

        }
    }


    public void TapLight(PushButtonItem item)
    {
        ChangeLightState(item);
        SaveGame();

        if (Check())
        {
            Unlock(false);
        }
    }

    /// <summary>
    /// Example: tapping (0, 0) flips (0, 0), (1, 0) and (0, 1). ChangeSiblingLight drops the
    /// out-of-range cells (-1, 0) and (0, -1).
    /// </summary>
    public void ChangeLightState(PushButtonItem item)
    {
        item.IsOn = !item.IsOn;

        ChangeSiblingLight(item.X + 1, item.Y);
        ChangeSiblingLight(item.X - 1, item.Y);
        ChangeSiblingLight(item.X, item.Y + 1);
        ChangeSiblingLight(item.X, item.Y - 1);
    }
    
    public void ChangeSiblingLight(int x,int y)
    {
        if(x >= 0 && x < GridX && y >= 0 && y < GridY)
        Items[y, x].IsOn = !Items[y, x].IsOn;
    }
    /// <summary>
    /// 檢查光亮
    /// </summary>
    /// <returns></returns>
    public bool Check()
    {

        // Returns false at the first tile whose state differs from its Answer entry.
        foreach (PushButtonItem item in Items)
        {
            int index = item.Y * GridX + item.X;
            if (Answer[index] == 1)
            {
                if (!item.IsOn)
                {
                    return false;
                }
            }
            else
            {
                if (item.IsOn)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 解锁
    /// </summary>
    public override void Unlock(bool byCoin)
    {
        // IsCompleting is set before the coroutine starts, so Update stops taking taps right away.
        IsCompleting = true;
        StartCoroutine(UnlockCoroutine(byCoin));
    }

    private System.Collections.IEnumerator UnlockCoroutine(bool byCoin)
    {
        GameController.Instance.Lock();
        if (byCoin == true)
        {
            // When unlocked with coins, every tile is forced to its Answer state, so the solved
            // board shows during the one-second wait.
            foreach (PushButtonItem item in Items)
            {
                int index = item.Y * GridX + item.X;
                if (Answer[index] == 1)
                {
                    item.IsOn = true;
                }
                else
                {
                    item.IsOn = false;
                }
            }

            yield return new WaitForSeconds(1);
            OnCompleted();
        }
        else
        {
            yield return new WaitForSeconds(1);
            OnCompleted();
        }
    }

    private void OnCompleted()
    {

    }

}
