/*
 * Floor map panel. Show refuses, posting a text event instead, when the player's floor has no map
 * object. UpdateUI highlights the chosen floor's button, shows that floor's map and places the
 * "Me" marker at the player's grid cell, shifting the player's floor map so the marker sits at the
 * origin. The fade callbacks copy alpha into _TintColor on plain mesh renderers.
 */
using UnityEngine;

public class MapPanel : Panel
{
    public tk2dSprite Me;
    public int GridSize;
    public float StartX;
    public float StartY;

    public int GridX;
    public int GridY;

    public int Space;

    public GameObject[] MapObjects;
    public GameObject MapObjectsParent;

    public tk2dBaseSprite[] MapButtons;

    public int CurrentFloor;

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        // Each time the map opens it starts on the player's actual floor.
        CurrentFloor = Singleton<Navigation>.Instance.CurrentFloor;
        UpdateUI();

        MapRoomName[] mrns = GetComponentsInChildren<MapRoomName>(true);
        for (int i = 0; i < mrns.Length; i++)
        {
            // Only MapRoomName components that have children receive OnShowed.
            if (mrns[i].transform.childCount > 0)
            {
                mrns[i].OnShowed();
            }
        }
    }

    public override void Show()
    {
        if (Singleton<Navigation>.Instance.CurrentFloor >= MapObjects.Length)
        {
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_COMMON_01);
        }
        else
        {
            base.Show();
        }
    }

    protected override void OnShowForeColorUpdate(Color color)
    {
        base.OnShowForeColorUpdate(color);

        MeshRenderer[] renderers = MapObjectsParent.GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].name == "Me")
            {
                continue;
            }

            if (renderers[i].GetComponent<tk2dBaseSprite>() != null)
            {
                continue;
            }


            // Reading .material gives each renderer its own material instance, so the alpha change
            // does not touch the shared asset.
            Material mat = renderers[i].material;
            Color c = mat.GetColor("_TintColor");
            mat.SetColor("_TintColor", new Color(c.r, c.g, c.b, color.a));
        }
    }

    protected override void OnPanelShowed()
    {
        base.OnPanelShowed();
        Me.GetComponent<Animation>().Play();
    }

    protected override void OnHideForeColorUpdate(Color color)
    {
        base.OnHideForeColorUpdate(color);

        MeshRenderer[] renderers = MapObjectsParent.GetComponentsInChildren<MeshRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
			if (renderers[i].name == "Me")
			{
				continue;
			}

			if (renderers[i].GetComponent<tk2dBaseSprite>() != null)
			{
				continue;
			}


            Material mat = renderers[i].material;
            Color c = mat.GetColor("_TintColor");
            mat.SetColor("_TintColor", new Color(c.r, c.g, c.b, color.a));
        }
    }

    #region Floor btn

    public void Floor1()
    {
        CurrentFloor = 0;
        UpdateUI();
    }

    public void Floor2()
    {
        CurrentFloor = 1;
        UpdateUI();
    }

    public void Floor3()
    {
        CurrentFloor = 2;
        UpdateUI();
    }

    public void Floor4()
    {
        CurrentFloor = 3;
        UpdateUI();
    }
    #endregion

    /// <summary>
    /// The button at index i stands for floor i. Each button's sprite name has its last character
    /// replaced, "o" for the selected floor and "d" for the rest, so "f1d" becomes "f1o".
    /// </summary>
    public void UpdateUI()
    {
        FloorData fd = MasterDatas.Floors[Singleton<Navigation>.Instance.CurrentFloor];
        for (int i = 0; i < MapButtons.Length; i++)
        {
            var item = MapButtons[i];
            item.SetSprite(item.CurrentSprite.name.Substring(0, item.CurrentSprite.name.Length - 1)
                + (CurrentFloor == i ? "o" : "d"));
        }

        // Every map is reset to the origin at 0.5 scale and hidden. The viewed floor is then
        // shown, and the player's floor is scaled to 0.8.
        foreach (var item in MapObjects)
        {
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            item.SetActive(false);
        }
        MapObjects[CurrentFloor].SetActive(true);
        MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform.localScale = new Vector3(0.8f, 0.8f, 1);


        GridX = fd.GridX;
        GridY = fd.GridY;

        // Ints are divided before the result is stored as a float. With GridSize 100, GridX 3 and
        // Space 10: (300 + 20) / -2 + 50 = -110.
        StartX = (GridSize * GridX + Space * (GridX - 1)) / -2 + GridSize / 2;
        StartY = (GridSize * GridY + Space * (GridY - 1)) / -2 + GridSize / 2;

        Me.gameObject.SetActive(false);
        // The marker shows only when the scene name starts with "floor".
        if (GameController.Instance.CurrentScene.name.StartsWith("floor"))
        {
            Me.gameObject.SetActive(true);
        }

        Me.transform.SetParent( MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform );
        Me.transform.localScale = Vector3.one * 1.2f;
        // Local x comes from CurrentY and y from CurrentX. With CurrentX 0, CurrentY 1, GridSize
        // 100 and StartX = StartY = -110, the marker lands at (10, 110).
        Me.transform.localPosition = new Vector3( - Singleton<Navigation>.Instance.CurrentY * GridSize - StartY,
            - Singleton<Navigation>.Instance.CurrentX * GridSize - StartX,
            0);

        MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform.localPosition = Vector3.zero;
        // Shifts the map by minus the marker's position times the map scale. A marker at (10, 110)
        // with scale 0.8 moves the map to (-8, -88), so the child marker ends at the panel origin.
        MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform.localPosition -=
            Me.transform.localPosition
            * MapObjects[Singleton<Navigation>.Instance.CurrentFloor].transform.localScale.x;

    }
}
