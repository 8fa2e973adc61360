/*
 * One row in the hint list. Initialize binds a HintData and fills the labels. ShowHint either
 * opens the hint's detail or runs a coin purchase dialog. Unlock state is saved as an int under
 * HintID.ConvertKey(): 0 means locked and 1 means unlocked.
 */
using UnityEngine;
using System;

public class HintItem : Button
{
    public HintData Data;

    public tk2dTextMesh Title;
    public tk2dTextMesh Price;

    public GameObject Lock;
    public GameObject UnLock;
    public GameObject Coin;

    public void Initialize(HintData data)
    {
        
        Data = data;
        Title.text = (data.HintID + "_TITLE").Format();
        Price.text = "x" + data.Price;

        //無料のとき
        if (data.Price == 0)
        {
            Lock.SetActive(false);
            UnLock.SetActive(true);
            Coin.SetActive(false);
        }
        else
        {
            UpdateUI();
        }
    }


    static Action<DialogButtons> gg;
    /// <summary>
    /// Whether the hint is owned is read from UnLock's active state, so Initialize must run first.
    /// With enough coins a Yes/No dialog appears, and Yes subtracts the price, saves 1, refreshes
    /// and reports the purchase: 50 coins and a price of 30 leave 20. Without enough coins, Yes
    /// opens the shop instead.
    /// </summary>
    public void ShowHint()
    {
        if (UnLock.activeInHierarchy)
        {
            Singleton<GUIGroup>.Instance.Hint.Detail.Show(Data);
        }
        else
        {
            if (PlayerDatas.Instance.Coin >= Data.Price)
            {
                MessageDialog md = MessageDialog.Show(Strings.LK_BUY_HINT.Format(Data.Price), DialogButtons.YesNo);
                md.Callback = (b) =>
                {
                    if (b == DialogButtons.Yes)
                    {
                        PlayerDatas.Instance.SubCoin(Data.Price);
                        Persistence.SetValue(Data.HintID.ConvertKey(), 1);
                        Persistence.Save();

                        UpdateUI();

                        Track.OnPurchase(Data.HintID, 1, Data.Price);
                    }

                    
                };
            }
            else
            {
                MessageDialog md = MessageDialog.Show(Strings.LK_BUY_COIN.Format(), DialogButtons.YesNo);
                md.Callback = (b) =>
                {
                    if (b == DialogButtons.Yes)
                    {
                        Singleton<GUIGroup>.Instance.Shop.Show();
                    }
				};
			}
		}
    }

    /// <summary>
    /// A saved value other than 0 or 1 would hide all three objects.
    /// </summary>
    public void UpdateUI()
    {
		
        Lock.SetActive(Persistence.GetValue<int>(Data.HintID.ConvertKey(), 0) == 0);

		UnLock.SetActive(Persistence.GetValue<int>(Data.HintID.ConvertKey(), 0) == 1);
		Coin.SetActive(Persistence.GetValue<int>(Data.HintID.ConvertKey(), 0) == 0);
    }
}
