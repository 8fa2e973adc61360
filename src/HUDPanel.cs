/*
 * Drives the in-game heads-up display. Awake subscribes to NotificationCenter messages for coins,
 * scraps, items, marks, flags and detail events, and routes each one to GUIGroup panels,
 * ItemManager, FlagManager or EffectController. The button handlers open other panels or move
 * GameController's current scene left, right or back. Fomat brings the navigation buttons, bag
 * sprite and map button in line with the current scene and saved data. Each frame, Update reads
 * the interval timer to pick which video-ad button to show, and Movie pays out coins by the same
 * IsTime hour check.
 */
using UnityEngine;
using System.Collections;
using System;

public class HUDPanel : Panel
{
    public Transform CoinIcon;
    public GameObject RightButton;
    public GameObject LeftButton;
    public GameObject BackButton;
    /// <summary>
    /// VideoAdsX1 and VideoAdsX2 are shown only while the interval timer reads "--:--". X2 shows
    /// during the IsTime hours and X1 at all other times.
    /// </summary>
    public GameObject VideoAdsX1;
    public GameObject VideoAdsX2;
    public tk2dSprite BagButton;
    public GameObject MapButton;
    public GameObject MapArrow;
    /// <summary>
    /// Only OnFlagChanged turns this icon on. Awake hides it, and so does HintPanel each time the
    /// hint list opens.
    /// </summary>
    public GameObject NewHintIcon;
    public tk2dTextMesh CoinValue;
    void Awake()
    {
        NotificationCenter.Instance.AddObserver(this, new Action<object>(OnGetCoin), "MSG_GET_COIN");
        NotificationCenter.Instance.AddObserver(this, new Action<object>(OnShowDetail), "MSG_DETAIL_EVENT");
        NotificationCenter.Instance.AddObserver(this, new Action<object>(OnGetItem), "MSG_GET_ITEM");
        NotificationCenter.Instance.AddObserver(this, new Action<object>(OnItemChanged), "ITEM_ADDED");
        NotificationCenter.Instance.AddObserver(this, new Action<object>(OnGetScrap), "MSG_GET_SCRAP");
        NotificationCenter.Instance.AddObserver(this, new Action<object>(OnItemEquip), "MSG_ITEM_EQUIP");
        NotificationCenter.Instance.AddObserver(this, new Action<object>(OnGetMark), "MSG_GET_MARK");
        NotificationCenter.Instance.AddObserver(this, new Action<object>(OnFlagChanged), "MSG_FLAG_UPDATED");
		NotificationCenter.Instance.AddObserver(this, new Action<object>(Christmasgift), "CHANGE_SCENE");

        NewHintIcon.gameObject.SetActive(false);

        // CoinValue is written once here from PlayerDatas.Coin. No other member of this class
        // rewrites it.
        CoinValue.text = "x" + PlayerDatas.Instance.Coin;
    }

    /// <summary>
    /// Ignores its argument and rescans every hint. It lights the icon for the first hint whose
    /// flag status is 2 and returns, since one match is enough. This method never hides the icon.
    /// </summary>
    void OnFlagChanged(object flag)
    {
        foreach (HintData item in MasterDatas.Hints)
        {
            if (!string.IsNullOrEmpty(item.Flag))
			{
				if(FlagManager.Instance.GetFlagStatus(item.Flag) == 2)
				{
                    NewHintIcon.gameObject.SetActive(true);
					return;
				}
            }
        }
    }

    protected override void OnEscape()
    {
        
    }

    /// <summary>
    /// Spawns a copy of MapArrow under MapButton at local (0, 50, -800). iTween then bobs it
    /// between y 50 and 60 every 0.3 s in ping-pong. Saving IsShowMap keeps the map button visible
    /// on later Fomat calls.
    /// </summary>
    public void ShowMapTutorial()
    {
        GameObject go = GameManager.Instantiate(MapArrow);
        go.transform.SetParent(MapButton.transform);
        go.transform.localPosition = Vector3.up * 50 + Vector3.back * 800;
        iTween.MoveTo(go, iTween.Hash("y", 60, "islocal", true, "time", 0.3, "looptype", iTween.LoopType.pingPong));
        MapButton.SetActive(true);

        Persistence.SetValue(SaveKeys.IsShowMap, true);
        Persistence.Save();
    }

    #region Receiver calls

    void OnGetMark(object mark)
    {
        Singleton<GUIGroup>.Instance.ShowMarkPanel();
    }
    /// <summary>
    /// Ignores its argument. The sprite name is the equipped item plus "_u", so "item_flashlight2"
    /// becomes "item_flashlight2_u". With nothing equipped it falls back to "btn_item".
    /// </summary>
    void OnItemEquip(object scrap)
    {
        if (!string.IsNullOrEmpty(Singleton<ItemManager>.Instance.CurrentItem))
        {
            BagButton.SetSprite(Singleton<ItemManager>.Instance.CurrentItem + "_u");
        }
        else
        {
            BagButton.SetSprite("btn_item");
        }
    }

    void OnGetScrap(object scrap)
    {
        GameManager.Sound.PlaySE(Sounds.se_getscrap);
        Singleton<GUIGroup>.Instance.ShowScrapDetailPanel(scrap.ToString());
    }

    /// <summary>
    /// The payload must be a string, or the cast throws. The item panel is shown before ItemManager
    /// records the item.
    /// </summary>
    void OnGetItem(object item)
    {
        Singleton<GUIGroup>.Instance.ShowItemPanel((string)item);
        Singleton<ItemManager>.Instance.OnGetItem((string)item);
    }

    /// <summary>
    /// For an item "key" this sets flag "clear_key" to status 2. Fomat passes null, which returns
    /// at the first check and changes nothing.
    /// </summary>
    void OnItemChanged(object item)
    {
        if (item == null)
            return;

        string itemName = item.ToString();
        if (!string.IsNullOrEmpty(itemName))
        {
            FlagManager.Instance.SetFlagStatus("clear_" + item, 2, true, true);
        }
    }

    void OnGetCoin(object coin)
    {
        // The payload must be an ECCoinEvent. The third argument is true when the event's object
        // sits on the "UI" layer.
        ECCoinEvent coinEvt = (ECCoinEvent)coin;

        Singleton<EffectController>.Instance.ShowCoinEffect(coinEvt.transform.position, coinEvt.Coin,
            coinEvt.gameObject.layer == LayerMask.NameToLayer("UI"));
    }

    /// <summary>
    /// Expects an object[] whose first element is a boxed int coin amount. Any other shape throws
    /// on the cast.
    /// </summary>
    public void UpdateCoinPlus(object coin)
    {
        object[] param = (object[])coin;

        GameManager.Sound.PlaySE(Sounds.se_getmoney);
        PlayerDatas.Instance.AddCoin((int)param[0]);
    }
    #endregion


    #region Button Click

    /// <summary>
    /// Each arrow is visible only when the current scene names a neighbour in that direction.
    /// Calling OnItemEquip(null) refreshes the bag sprite.
    /// </summary>
    public void Fomat()
    {
        RightButton.SetActive(!string.IsNullOrEmpty(GameController.Instance.CurrentScene.RightScene));
        LeftButton.SetActive(!string.IsNullOrEmpty(GameController.Instance.CurrentScene.LeftScene));
        BackButton.SetActive(!string.IsNullOrEmpty(GameController.Instance.CurrentScene.BackScene));

        OnItemChanged(null);
        OnItemEquip(null);

        MapButton.SetActive(Persistence.GetValue<bool>(SaveKeys.IsShowMap));
    }

    public void Bag()
    {
        Singleton<GUIGroup>.Instance.Bag.Show();
    }

    public void ShowDebug()
    {
        Singleton<GUIGroup>.Instance.SaveData.Show();
    }

    public void Map()
    {
        // A child here can only be the tutorial arrow from ShowMapTutorial, so the first map press
        // removes it.
        if (MapButton.transform.childCount > 0)
        {
            MapButton.transform.Clear();
        }

        Singleton<GUIGroup>.Instance.Map.Show();
    }

    /// <summary>
    /// On and Off also write PlayerDatas.IsFlashLightOn and post MSG_FLASHLIGHT_UPDATED.
    /// </summary>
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
        Singleton<GUIGroup>.Instance.Shop.Show();
    }

    public void Hint()
    {
        Singleton<GUIGroup>.Instance.Hint.Show();
    }

    public void Scrap()
    {
        Singleton<GUIGroup>.Instance.ShowScrapPanel();
    }

    public void NicoNico()
    {
       
    }

    public void OnShowDetail(object obj)
    {
        Singleton<GUIGroup>.Instance.ShowDetailPanel((ECDetailEventData)obj);
    }

    /// <summary>
    /// The scene can be left only with the flashlight on. Otherwise a text event with LK_COMMON_01
    /// is posted.
    /// </summary>
    public void Exit()
    {
        if (PlayerDatas.Instance.IsFlashLightOn)
        {
            GameController.Instance.CurrentScene.Exit();
        }
        else
        {
            NotificationCenter.Instance.PostNotification("MSG_TEXT_EVENT", Strings.LK_COMMON_01);
        }
    }
    public void Setting()
    {
        Singleton<GUIGroup>.Instance.ShowSettingPanel(false);
    }
    #endregion


    /// <summary>
    /// Uses the device's local clock. It returns true for the whole of 12:00–12:59 and 21:00–21:59.
    /// </summary>
    public bool IsTime()
    {
        
        System.DateTime timeNow = System.DateTime.Now;

        int test = timeNow.Hour;

        if (test == 12)
        {
            return true;
        }
        else if (test == 21)
        {
            return true;
        }
        return false;

    }
   

    protected override void Update()
    {
        base.Update();

        // While the timer reports any text other than "--:--", both ad buttons are hidden. Once it
        // reads "--:--", exactly one of them is shown.
        if ("--:--" != GameController.Instance.intervalHealer.GetTimeRemaining(1))
        {
           VideoAdsX2.SetActive(false);
           VideoAdsX1.SetActive(false);
        }
        else if ("--:--" == GameController.Instance.intervalHealer.GetTimeRemaining(1))
        {
            //--:--のときに、12時・21時の場合、特別コイン表示をする
            bool IsTimePurchase = IsTime();

            VideoAdsX2.SetActive(IsTimePurchase);
            VideoAdsX1.SetActive(!IsTimePurchase);
        }
    }

    /// <summary>
    /// Does nothing while movieCount is 0 or below. Coins are granted only when the ad reports
    /// Finished, and IsTime is checked at that moment, so an ad started at 11:59 that ends at 12:00
    /// pays coin2. Resetting movieCount to 0 blocks further payouts until other code raises it.
    /// </summary>
    public void Movie()
    {
        if (GameController.Instance.movieCount > 0)
        {
            Singleton<AdvertisementManager>.Instance.ShowMovie(r =>
            {
                if (r == AdvertisementManager.MovieAdvertisementResult.Finished)
                {
                    if (IsTime())
                    {

                        Singleton<PurchaseReceiver>.Instance.Purchased(PurchaseItems.coin2);
                    }
                    else
                    {
                        Singleton<PurchaseReceiver>.Instance.Purchased(PurchaseItems.coin1);
                    }
                    GameController.Instance.SetMovieCount(0);
                }
            });
        }
    }



    public void Banner()
    {
        Native.OnMovieCompleted();
    }

    public void Christmasgift(object flag)
    {
		if(!Persistence.GetValue<bool>( SaveKeys.Christmasgift ))
		{
        }
    }

    IEnumerator ShowGiftDialog()
    {

        yield return new WaitForSeconds( 2.0f  );

    }

    #region Button Click
    /// <summary>
    /// Left, Right and Back hand straight over to the current scene, which decides where to go.
    /// </summary>
    public void Left()
    {
        GameController.Instance.CurrentScene.GoLeft();
    }

    public void Right()
    {
        GameController.Instance.CurrentScene.GoRight();
    }

    public void Back()
    {
        GameController.Instance.CurrentScene.GoBack();
    }
    #endregion
}
