/*
 * Shows the item manager's current items as a paged grid of buttons, lets the player pick one or
 * two of them, and shows each pick as a large detail view. Picking an item drives the detail area.
 * Equip, Combine and Dismantle pass the picked names to the item manager, then rebuild the grid
 * from its updated list. Drags and page buttons slide the grid between pages. LockPanel is
 * switched on while flip or combine animations run, and the bag button sprite follows the equipped
 * item through the "MSG_ITEM_EQUIP" notification.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BagPanel : UpdateMeshColorPanel {

    /// <summary>
    /// Parent of every grid button; scrolling works by shifting its local x by whole multiples of
    /// SpaceOfPage.
    /// </summary>
    public Transform ItemsParent;
    public Transform DetailParent;
    public ItemButton ItemButtonPrefab;
    public ItemImage ItemDetailPrefab;
    /// <summary>
    /// Cell spacing inside a page: x is the gap between columns, y the gap between rows, which are
    /// laid out downward.
    /// </summary>
    public Vector3 Offset;
    /// <summary>
    /// Items per page, columns per row, and horizontal distance between the origins of neighbouring
    /// pages.
    /// </summary>
    public int CountOfPage = 10;
    public int CountOfRow = 5;
    public int SpaceOfPage = 500;

    public tk2dSprite BagButton;
    /// <summary>
    /// Items holds the grid buttons in list order, Selected holds them in the order they were
    /// picked, and DetailItems holds one detail view per entry of Selected, in the same order.
    /// </summary>
    public List<ItemButton> Items;
    public List<ItemButton> Selected;
    public List<ItemImage> DetailItems;

    // Use this for initialization
    void Awake () {
        // Keeps the bag button in step with equip changes made while this panel exists, not only
        // when it is shown.
        NotificationCenter.Instance.AddObserver(this,OnItemEquip,"MSG_ITEM_EQUIP");
    }

    public PageButton PageButtonPrefab;

    public GameObject LockPanel;
    public GameObject PageSelector;
    public Transform PageButtonParent;
    /// <summary>
    /// Their y values bound the band in which a press may start or continue a drag; their x values
    /// are not used.
    /// </summary>
    public Transform TopLeft;
    public Transform BottomRight;


    
    /// <summary>
    /// Derived in ResetItems. CurrentPage is the page the grid is scrolled to and stays between 0
    /// and TotalPageCount - 1 when there are items.
    /// </summary>
    public int TotalPageCount = 0;
    public int CurrentPage = 0;

    public GameObject BackButton;

    /// <summary>
    /// Acts only when exactly one item is picked; with none or two picked, nothing happens and the
    /// panel stays open.
    /// </summary>
    public void Equip () {
        if (Selected.Count == 1) {
            Singleton<ItemManager>.Instance.Equip(Selected[0].Name);
            Hide();
        }
	}

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();
        BackButton.SetActive(false);
        ResetItems();
        LockPanel.SetActive(false);
        // The handler ignores its argument and reads the equipped item from the item manager, so
        // null is enough to refresh the bag button.
        OnItemEquip(null);
    }

    void OnItemEquip(object item)
    {
        // The bag button shows the equipped item's "_u" sprite, or "btn_close" when nothing is
        // equipped.
        if (!string.IsNullOrEmpty(Singleton<ItemManager>.Instance.CurrentItem))
        {
            BagButton.SetSprite(Singleton<ItemManager>.Instance.CurrentItem + "_u");
        }
        else
        {
            BagButton.SetSprite("btn_close");
        }
    }

    public void ResetItems()
    {
        // Ceiling division: 23 items with 10 per page gives 2 + 1 = 3 pages, 20 items gives
        // exactly 2, and no items gives 0.
        TotalPageCount = Singleton<ItemManager>.Instance.CurrentItems.Count / CountOfPage + (Singleton<ItemManager>.Instance.CurrentItems.Count % CountOfPage == 0 ? 0 : 1);
        // Pulls the page back when the list has shrunk. For example, going from 11 items (2 pages)
        // to 10 (1 page) while on page 1 moves to page 0.
        if ( CurrentPage != 0 && CurrentPage >= TotalPageCount) {
            CurrentPage = TotalPageCount - 1;
        }

        ItemsParent.Clear();
        // Snaps the grid straight to the current page with no tween, because the rebuild replaces
        // every button.
        ItemsParent.transform.localPosition = new Vector3(CurrentPage * -SpaceOfPage, 0, 0);
        Selected.Clear();
        DetailParent.Clear();
        Items.Clear();
        PageButtonParent.Clear();

        // Hidden here; UpdatePageSelector shows it again only once page buttons exist.
        PageSelector.SetActive(false);

        int BasePosition = 0;
        int RowPosition = 0;
        for (int i = 0;i < Singleton<ItemManager>.Instance.CurrentItems.Count;i ++)
        {
            ItemButton itemButton = Instantiate(ItemButtonPrefab) as ItemButton;
            itemButton.Name = Singleton<ItemManager>.Instance.CurrentItems[i];
            itemButton.Sprite.material.mainTexture = Resources.Load<Texture>("items/" + itemButton.Name);
            itemButton.Sprite.transform.localScale = new Vector3(70,70,1);

            itemButton.transform.SetParent(ItemsParent);

            // With 10 per page and 5 per row, i = 12 gives BasePosition 500 and RowPosition 2
            // (reset at i = 10). It lands in column 2 of row 0 on the second page; i = 7 lands in
            // column 2, row 1 of the first page.
            BasePosition = (i / CountOfPage) * SpaceOfPage;
            if (i % CountOfPage == 0) {
                RowPosition = 0;
            }
            itemButton.transform.localPosition = new Vector3((i % CountOfRow) * Offset.x + BasePosition, (RowPosition / CountOfRow) * -Offset.y, 0);
            Items.Add(itemButton);
            // Re-highlights the equipped item after the rebuild. SelectItem also builds its detail
            // view.
            if (!string.IsNullOrEmpty(Singleton<ItemManager>.Instance.CurrentItem) && 
                itemButton.Name == Singleton<ItemManager>.Instance.CurrentItem)
            {
                SelectItem(itemButton);
            }

            RowPosition++;
        }

        // Initial Page Button
        if (TotalPageCount > 1)
        {
            // Centres the 60-unit-spaced page buttons on 0: for 3 pages p = -90 + 30 = -60, which
            // gives -60, 0 and 60; for 4 pages it gives -90, -30, 30 and 90.
            float p = ((60 * TotalPageCount / -2) + 30);
            for ( int i = 0;i < TotalPageCount;i ++ )
            {
                PageButton pageButton = Instantiate(PageButtonPrefab);
                pageButton.transform.SetParent(PageButtonParent);
                pageButton.Page = i;
                pageButton.transform.localPosition = new Vector3(i * 60 + p, 0, 0);
            }

            UpdatePageSelector();
        }
        
    }

    /// <summary>
    /// Called from a page button; jumps straight to that page's index.
    /// </summary>
    public void ChangePage(PageButton page)
    {
        CurrentPage = page.Page;
        UpdatePage();
    }

    public void Back()
    {
        // The flip works only on a single pick, so DetailItems[0] is that item's view. LockPanel
        // blocks input until OnBackCompleted.
        if ( Selected.Count == 1 ) {
            ItemImage Back = DetailItems[0];
            LockPanel.SetActive(true);
            // First half of a flip: turns the image edge-on (90° about y) in 0.25 s, then calls
            // OnBackHalf on this panel.
            iTween.RotateTo(Back.Image.gameObject, iTween.Hash(
                "y", 90
                , "time", 0.25
                , "easetype"
                , iTween.EaseType.linear
                , "oncomplete", "OnBackHalf"
                ,"oncompleteparams", Back
                , "oncompletetarget"
                , gameObject));
        }
    }

    void OnBackHalf(ItemImage ib)
    {
        // Swaps faces at the edge-on point so the texture change is hidden; the "_b" texture is
        // the back face.
        ib.IsBack = !ib.IsBack;
        ib.Image.material.mainTexture = Resources.Load<Texture>("items/" + ib.Name + (ib.IsBack ? "_b" : string.Empty));
        // Stops the first tween before the second starts on the same object, so the two rotations
        // don't overlap.
        iTween.Stop(ib.Image.gameObject);
        iTween.RotateTo(ib.Image.gameObject, iTween.Hash(
            "y", 0
            , "time", 0.25
            , "easetype"
            , iTween.EaseType.linear
            , "oncomplete", "OnBackCompleted"
            ,"oncompleteparams", ib
            , "oncompletetarget"
            , gameObject));
    }
	
    void OnBackCompleted(ItemImage ib)
    {
        LockPanel.SetActive(false);
        // Sets the front description first, then overwrites it with the back description when the
        // back face is up.
        ib.Desc.text = Localize.Format("LK_" + ib.Name.ToUpper() + "_DESC",new object[]{});
        if (ib.IsBack)
        {
            ib.Desc.text = Localize.Format("LK_" + ib.Name.ToUpper() + "_B_DESC", new object[] { });
            // Showing an item's back sets the flag named after that item's back texture to 2.
            FlagManager.Instance.SetFlagStatus(ib.Name + "_b", 2, true, true);
        }
    }

    public void UpdatePage()
    {
        UpdatePageSelector();

        // Slides the grid to the page's origin, e.g. page 2 with SpaceOfPage 500 goes to local x
        // -1000 over 0.5 s.
        iTween.MoveTo(ItemsParent.gameObject, iTween.Hash(
            "islocal", true
            , "x", CurrentPage * -SpaceOfPage
            , "time", 0.5
            ));
    }



    public void UpdatePageSelector()
    {
        // Page buttons exist only when ResetItems built more than one page; otherwise the selector
        // stays hidden.
        if (PageButtonParent.childCount > 0)
        {
            PageSelector.SetActive(true);

            PageButton[] pageButtons = PageButtonParent.GetComponentsInChildren<PageButton>();
            foreach (PageButton page in pageButtons)
            {
                if (page.Page == CurrentPage)
                {
                    // Puts the selector on the current page's button, offset one unit along
                    // Vector3.back from it.
                    PageSelector.transform.position = (page.transform.position + Vector3.back);
                }
            }
        }
     

    }

    public void Combine()
    {
        // The lock goes on before any check, so each failing branch below must release it; on
        // success CombineCoroutine releases it at the end.
        LockPanel.SetActive(true);
	    if (Selected.Count == 2)
        {
            // The item manager returns the resulting item's name, or an empty or null string when
            // the two items don't combine.
            string item = Singleton<ItemManager>.Instance.Combine(Selected[0].Name, Selected[1].Name);
            if (!string.IsNullOrEmpty(item))
            {
                StartCoroutine(CombineCoroutine(item));
                GameManager.Sound.PlaySE(Sounds.se_itemmix);
            }
            else
            {
                GameManager.Sound.PlaySE(Sounds.se_itemerror);
                LockPanel.SetActive(false);
            }
	    } 
        else
        {
            GameManager.Sound.PlaySE(Sounds.se_itemerror);
            LockPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Both detail views slide to x 0 and fade out over 0.5 s. Halfway through, the result's view
    /// is created at the centre and fades in over 0.25 s. After a further 0.2 s the grid is rebuilt
    /// with the result picked.
    /// </summary>
    IEnumerator CombineCoroutine(string newItem)
    {
        float usetime = 0.5f;

        iTween.MoveTo(DetailItems[0].gameObject, iTween.Hash(
            "x", 0
            , "time", usetime
            , "easetype"
            , iTween.EaseType.linear
            ));
        iTween.MoveTo(DetailItems[1].gameObject, iTween.Hash(
            "x", 0
            , "time", usetime
            , "easetype"
            , iTween.EaseType.linear
            ));
        DetailItems[0].Image.ColorTo("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1), new Color(0.5f, 0.5f, 0.5f, 0.0f), usetime);
        DetailItems[0].Text.ColorTo(new Color(1, 1, 1, 0), usetime);
        DetailItems[0].Desc.ColorTo(new Color(1, 1, 1, 0), usetime);

        DetailItems[1].Image.ColorTo("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1), new Color(0.5f, 0.5f, 0.5f, 0.0f), usetime);
        DetailItems[1].Text.ColorTo(new Color(1, 1, 1, 0), usetime);
        DetailItems[1].Desc.ColorTo(new Color(1, 1, 1, 0), usetime);
        yield return new WaitForSeconds(usetime / 2);

        ItemImage II = Instantiate(ItemDetailPrefab) as ItemImage;

        II.Initialize(newItem);
        MeshRenderer sp = II.Image;
        // The new view starts fully transparent so it can fade in over the old ones.
        sp.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.0f));
        II.Text.color = new Color(1, 1, 1, 0);
        II.Desc.color = new Color(1, 1, 1, 0);
        II.transform.parent = DetailParent;
        II.transform.localPosition = Vector3.zero;

        II.Text.ColorTo(new Color(1, 1, 1, 1), usetime / 2);
        II.Desc.ColorTo(new Color(1, 1, 1, 1), usetime / 2);
        sp.ColorTo("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.0f), new Color(0.5f, 0.5f, 0.5f, 1.0f), usetime / 2);

        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.1f);

        // Rebuilds the grid from the item manager's list after the combine, then picks the result
        // so the detail area shows it.
        ResetItems();
        foreach (ItemButton ib in Items)
        {
            if ( ib.Name == newItem ) {
                SelectItem(ib);
                break;
            }
        }

        LockPanel.SetActive(false);
    }

    public void Dismantle()
    {
        // Must be one item
        if (Selected.Count == 1)
        {
            List<string> list = Singleton<ItemManager>.Instance.Dismantle(Selected[0].Name);
            if (list.Count > 0)
            {
                // The name is read before ResetItems, which empties Selected. The check marks the
                // split of that particular item with its own event flag.
                if (Selected[0].Name == "item_choco1")
                {
                    FlagManager.Instance.SetFlagStatus(ECEventFlags.choko_splited, 1, true, true);
                }
                ResetItems();
                // Picks every button whose name is among the results. Through SelectItem, a third
                // pick drops the earlier two.
                foreach (ItemButton ib in Items)
                {
                    foreach (var s in list)
                    {
                        if (ib.Name == s)
                        {
                            SelectItem(ib);
                        }
                    }
                }
                GameManager.Sound.PlaySE(Sounds.se_itemmix);
            }
            else {
                GameManager.Sound.PlaySE(Sounds.se_itemerror);
            }
        }
        else
        {
            GameManager.Sound.PlaySE(Sounds.se_itemerror);
        }
    }

    public void SelectItem(ItemButton item)
    {
        // Picking a new item while two or more are already picked clears every pick first. So this
        // method grows Selected only from one to two, and a third pick starts a new single pick.
        if (!item.Selected && Selected.Count > 1)
        {
            foreach (ItemButton ib in Items)
            {
                ib.Selected = false;
            }
            Selected.Clear();
        }

        item.Selected = !item.Selected;
        if (item.Selected)
        {
            Selected.Add(item);
        }
        else
        {
            // Unpicking an item also calls Demount on the item manager, whichever item was
            // unpicked.
            Singleton<ItemManager>.Instance.Demount();
            Selected.Remove(item);
        }
        
        UpdateDetail();
    }

    /// <summary>
    /// Rebuilds every detail view from Selected. A single pick shows full size with its
    /// description; two picks show side by side in a compact layout without descriptions.
    /// </summary>
    public void UpdateDetail()
    {
        DetailParent.Clear();
        DetailItems.Clear();
        BackButton.SetActive(false);
        foreach (ItemButton ib in Selected)
        {
            ItemImage Detail = Instantiate(ItemDetailPrefab) as ItemImage;
            MeshRenderer sp = Detail.Image;
            Detail.Initialize(ib.Name);

            Detail.transform.SetParent(DetailParent);
            DetailItems.Add(Detail);
            for (int i = 0; i < DetailItems.Count; i++)
            {
                // Repositions all views built so far: one view sits at x 0, and two sit at -110
                // and 110.
                DetailItems[i].transform.localPosition = new Vector3((DetailItems.Count == 1 ? 0 : -110) + i * 220, 0, 0);
            }
            if (Selected.Count > 1)
            {
                sp.transform.localScale = new Vector3(200,200,1);

                Detail.Desc.gameObject.SetActive(false);
                Detail.Text.transform.SetLocalY(100);
                Detail.Image.transform.SetLocalY(-50);
            }
            else
            {
                // The back button appears only for a single pick whose master item data marks it
                // as having a back face.
                ItemData item = MasterDatas.Items[ib.Name];

                if (item.Back)
                {
                    BackButton.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Pointer position and grid position captured at the start of a drag; a drag moves the grid by
    /// the pointer's x change since then.
    /// </summary>
    public Vector3 beginPos = new Vector3(0, 0, 0);
	public Vector3 beginInputPos = new Vector3(0, 0, 0);
    /// <summary>
    /// True only while a press that began inside the drag band is held.
    /// </summary>
    private bool isTaped = false;

    protected override void Update()
    {
        base.Update();



        if (Input.GetMouseButtonDown(0))
        {
            Vector3 pos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);

            // A press outside the band starts no drag.
            if (pos.y >= TopLeft.position.y || pos.y <= BottomRight.position.y)
            {
                return;
            }

            isTaped = true;
            beginInputPos = pos;
            beginPos = ItemsParent.transform.localPosition;
        }

        if (Input.GetMouseButton(0))
        {
            if (!isTaped) return;

            Vector3 pos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);

            // While the pointer is outside the band, the grid holds its last position, but the
            // drag goes on.
            if (pos.y >= TopLeft.position.y || pos.y <= BottomRight.position.y)
            {
                return;
            }

            // Follows the pointer's horizontal movement only; y and z stay 0.
            ItemsParent.transform.localPosition = new Vector3(beginPos.x + (pos.x - beginInputPos.x), 0, 0);
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (!isTaped) return;

            isTaped = false;

            Vector3 pos = GameManager.Display.UICamera.ScreenToWorldPoint(Input.mousePosition);
            // Only a release more than ScrollDistance from the start turns the page; shorter drags
            // fall through to a snap back to the current page.
            if (Mathf.Abs(pos.x - beginInputPos.x) > ScrollDistance)
            {
                if (pos.x > beginInputPos.x)
                {
                    // Dragging right shows the previous page, dragging left the next. Both are
                    // clamped, so a drag past either end just snaps back.
                    CurrentPage--;
                    if (CurrentPage < 0) {
                        CurrentPage = 0;
                    }
                    UpdatePage();
                }
                else
                {
                    CurrentPage++;
                    if (CurrentPage >= TotalPageCount) {
                        CurrentPage = Mathf.Max(TotalPageCount - 1, 0);
                    }
                    UpdatePage();
                }
            }
            else
            {
                UpdatePage();
            }
        }
    }
}
