/*
 * Hosts one detail event at a time: it instantiates the event from a prefab under Content and
 * shows its unlock price bar, hint bar and help button. Hiding either chains into the event's
 * GotoByClosed event or really hides the panel. Each event gets Terminate while the panel hides
 * and OnClosed once it has hidden. Help renders a 256×256 snapshot to share, and Movie plays an
 * advert whose completion reveals the event's hint.
 */
using UnityEngine;
using System;

public class DetailPanel : Panel {

    public Transform Content;
    public GameObject UnlockParent;
    public GameObject HintParent;
    public tk2dTextMesh UnlockText;
    public tk2dTextMesh UnlockButtonText;
    public tk2dSprite BagButton;
    public tk2dSprite HelpButton;
    public Camera ScreenShotCameraPrefab;

    public ECDetailEventData CurrentEventData = null;

    protected override void OnEscape()
    {
        // Escape closes this panel only when no shop, bag, scrap or scrap detail panel or dialog
        // is open and the game controller isn't locked.
        if (!Singleton<GUIGroup>.Instance.Shop.gameObject.activeInHierarchy &&
            !Singleton<GUIGroup>.Instance.Bag.gameObject.activeInHierarchy &&
            !Singleton<GUIGroup>.Instance.Scrap.gameObject.activeInHierarchy &&
            !Singleton<GUIGroup>.Instance.Scrap.Detail.gameObject.activeInHierarchy &&
            Singleton<GUIGroup>.Instance.DialogParent.childCount == 0 &&
            !GameController.Instance.IsLock)
        {
            base.OnEscape();
        }
    }

    // Use this for initialization
    void Awake () {
        NotificationCenter.Instance.AddObserver(this, OnItemEquip, "MSG_ITEM_EQUIP");
    }

    void OnItemEquip(object scrap)
    {
        if (!string.IsNullOrEmpty(Singleton<ItemManager>.Instance.CurrentItem))
        {
            BagButton.SetSprite(Singleton<ItemManager>.Instance.CurrentItem + "_u");
        }
        else
        {
            // Same as the bag panel's handler, except that the empty-slot sprite is "btn_item".
            BagButton.SetSprite("btn_item");
        }
    }

    public void Show(ECDetailEventData dataPrefab){
        // Removes the previous event first, so Content holds one event at a time.
        Content.Clear();
        UnlockText.text = string.Empty;
        UnlockButtonText.text = Strings.LK_UNLOCK_PUZZLE.Format();

        ECDetailEventData data = Instantiate(dataPrefab);

        HelpButton.gameObject.SetActive(data.IsShowHelp);
        CurrentEventData = data;
        data.gameObject.SetActive(true);
        // The copy is activated and gets OnCreate before it is measured for the unlock bar and
        // placed under Content.
        data.OnCreate();

        UpdateUnlockParent(data);

        data.transform.SetParent(Content);
        data.transform.localPosition = Vector3.zero;
        // When the panel is already showing, as when Hide chains into GotoByClosed, only the
        // content is swapped and the show transition is not replayed.
        if (Status != PanelStatus.Showed)
        {
            base.Show();
        }
    }

    public void UpdateUnlockParent(ECDetailEventData data)
    {
        // A price of 0 hides the unlock bar. Custom text from the event replaces the default price
        // text and button text.
        UnlockParent.SetActive(data.Price != 0);
        
        if ( data.Price != 0 ) {
            UnlockText.text = Strings.LK_COIN_UNLOCK_PUZZLLE.Format(data.Price);
        } 
        if (data.UnlockText != null)
        {
            UnlockText.text = data.UnlockText;
        }
        if (data.UnlockButtonText != null)
        {
            UnlockButtonText.text = data.UnlockButtonText;
        }

        HintParent.SetActive(false);

        if (!string.IsNullOrEmpty(data.Hint))
        {
            // The hint bar appears only while the hint's flag status is still 0.
            HintParent.SetActive(FlagManager.Instance.GetFlagStatus(data.Hint) == 0);
        }
    }
    public void Bag()
    {
        Singleton<GUIGroup>.Instance.ShowBagPanel();
    }

    public void Light(LightButton light)
    {
        if (light.IsOn)
        {
            light.Off();
        }
        else
        {
            light.On();
        }
    }

    public void Shop()
    {
        Singleton<GUIGroup>.Instance.ShowShopPanel();
    }

    protected override void OnPanelHideing()
    {
        // Every event under Content gets Terminate when hiding starts; OnPanelHided handles the
        // rest afterwards.
        base.OnPanelHideing();

        ECDetailEventData[] datas = Content.GetComponentsInChildren<ECDetailEventData>();

        foreach (ECDetailEventData data in datas)
        {
            data.Terminate();
        }
    }
    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();

        OnItemEquip(null);

    }

    void Unlock()
    {
        // With enough coins the event is unlocked and its price deducted; otherwise a yes/no
        // dialog offers to open the shop.
        if (PlayerDatas.Instance.Coin >= CurrentEventData.Price)
        {            
            CurrentEventData.Unlock(true);
            PlayerDatas.Instance.SubCoin(CurrentEventData.Price);
        }
        else
        {
            MessageDialog md = MessageDialog.Show(Strings.LK_BUY_COIN.Format(), DialogButtons.YesNo);
            md.Callback = b =>
                {
                    if (b == DialogButtons.Yes)
                    {
                        Singleton<GUIGroup>.Instance.ShowShopPanel();
                    }
                };
        }
    }

    protected override void OnPanelHided()
    {
        base.OnPanelHided();

        // Notifies the current event before Content's children are cleared.
        CurrentEventData.OnClosed();

        Content.Clear();
    }

    void Help()
    {
        int resWidth = 256;
        int resHeight = 256;

        // Instant Camera
        Camera cam = Instantiate(ScreenShotCameraPrefab);
        cam.transform.SetParent(transform);
        cam.transform.localRotation = Quaternion.identity;
        // A temporary camera is placed at local (0, 20, -200) under this panel and rendered once.
        cam.transform.localPosition = new Vector3(0, 20, -200);


        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        cam.targetTexture = rt;
        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        cam.Render();
        // ReadPixels reads from the active render texture, so it is set here and reset to null
        // afterwards; the camera, render texture and texture are destroyed once the JPEG bytes
        // exist.
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        cam.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(rt);
        byte[] bytes = screenShot.EncodeToJPG();

        Destroy(cam.gameObject);

        Destroy(screenShot);

        string base64 = Convert.ToBase64String(bytes);
        ShareService.Instance.ShowShareView(
            "LK_PUZZLE_SHARE".Format(),
            base64
            );
    }

    public override void Hide()
    {
        // With no current event, the call does nothing. An event with GotoByClosed shows that
        // event instead of closing.
        if (CurrentEventData != null)
        {
            if (CurrentEventData.GotoByClosed != null)
            {
                Show(CurrentEventData.GotoByClosed);
            }
            else {
                base.Hide();
            }
        }
    }



    public void Movie()
    {
        Singleton<AdvertisementManager>.Instance.ShowMovie(r =>
            {
                // Only a fully watched advert counts. The event's hint ID is matched against the
                // master hint list.
                if (r == AdvertisementManager.MovieAdvertisementResult.Finished)
                {
                    // Get HintData
                    HintData hintData = null; 
                    foreach (HintData hd in MasterDatas.Hints)
                    {
                        if (CurrentEventData.Hint == hd.HintID)
                        {
                            hintData = hd;
                            break;
                        }
                    }

                    if (hintData != null)
                    {
                        // The flag is raised to 1 only from 0, so a higher status is never
                        // lowered.
                        if (FlagManager.Instance.GetFlagStatus(hintData.HintID) == 0)
                        {
                            FlagManager.Instance.SetFlagStatus(hintData.HintID, 1, true, true);
                        }

                        Singleton<GUIGroup>.Instance.Hint.Detail.Show(hintData);
                        HintParent.SetActive(false);
                    }
                }
            });
    }
}
