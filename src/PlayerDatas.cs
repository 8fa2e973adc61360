/*
 * Holds player settings and progress as a runtime data component. Awake stores this object in the
 * static Instance and loads every value, so Instance is set only once this component has woken.
 * Most property setters write through to Persistence and save at once. Coins are kept as an
 * EncryptedInt and saved in its encrypted string form. The Coin setter only updates memory and
 * raises a change event, while AddCoin also posts a notification, plays a sound and saves.
 */
using UnityEngine;

public class PlayerDatas : RuntimeData
{
    public static PlayerDatas Instance;
    private EncryptedInt coinCount;
    public int gameClearedCount;
    public bool isHasGameData;
    public bool isGameCleared;
    public bool isEnableSound = true;
    public bool isEnableMusic = true;
    public bool isEnableVibration = true;
    public bool isFlashLightOn;


    void Awake()
    {
        Instance = this;
        Load();
    }

    /// <summary>
    /// Setting Coin directly does not persist the balance; AddCoin and SubCoin do.
    /// </summary>
    [Bindable]
    public int Coin
    {
        get { return coinCount.Value; }
        set
        {
            coinCount.Value = value;
            OnPropertyChanged("Coin", value);
        }
    }

    public int GameClearedCount
    {
        get { return this.gameClearedCount; }
        set
        {
            this.gameClearedCount = value;
            Persistence.SetValue(SaveKeys.GameClearedCount, value);
            Persistence.Save();
        }
    }
    
    public bool IsHasGameData
    {
        get { return this.isHasGameData; }
        set
        {
            this.isHasGameData = value;
            Persistence.SetValue(SaveKeys.IsHasGameData, value);
            Persistence.Save();
        }
    }

    public bool IsGameCleared
    {
        get { return this.isGameCleared; }
        set
        {
            isGameCleared = value;
            Persistence.SetValue(SaveKeys.IsGameCleared, value);
            Persistence.Save();
        }
    }

    public bool IsEnableVibration
    {
        get { return this.isEnableVibration; }
        set { this.isEnableVibration = value; 
            Persistence.SetValue(SaveKeys.IsEnableVibration, value);
            Persistence.Save();
        }
    }

    public bool IsEnableSound 
    {
        get { return this.isEnableSound; } 
        set
        {
            this.isEnableSound = value;
            Persistence.SetValue(SaveKeys.IsEnableSound, value);
            Persistence.Save();
        }
    }
    public bool IsEnableMusic 
    {
        get { return this.isEnableMusic; } 
        set
        {
            this.isEnableMusic = value;
            Persistence.SetValue(SaveKeys.IsEnableMusic, value);
            Persistence.Save();
            // Only the music setting posts SETTING_UPDATED, and it does so after saving, so
            // listeners read the new value.
            NotificationCenter.Instance.PostNotification("SETTING_UPDATED", null);
        }
    }

    public bool IsFlashLightOn
    {
        get { return this.isFlashLightOn; }
        set
        {
            this.isFlashLightOn = value;
            Persistence.SetValue(SaveKeys.IsFlashLightOn, value);
            Persistence.Save();
        }
    }

    public void Load()
    {
        // "IsNull" marks a missing entry. In that case a starting balance of 10 is encrypted and
        // saved, so a new player begins with 10 coins.
        if (Persistence.GetValue<string>(SaveKeys.CoinCount, "IsNull") == "IsNull")
        {
            Persistence.SetValue(SaveKeys.CoinCount, (new EncryptedInt(10)).EncryptedValue);
            Persistence.Save();
        }
        
        this.coinCount = new EncryptedInt(Persistence.GetValue<string>(SaveKeys.CoinCount));
        // Raises the change for Coin so bound views show the loaded balance.
        OnPropertyChanged("Coin", Coin);
        // When missing, music, sound, vibration and flashlight default to true. Flashlight
        // therefore loads as true although its field starts false. The other reads use the
        // one-argument GetValue.
        isEnableMusic = Persistence.GetValue<bool>(SaveKeys.IsEnableMusic, true);
        isEnableSound = Persistence.GetValue<bool>(SaveKeys.IsEnableSound, true);
        isEnableVibration = Persistence.GetValue<bool>(SaveKeys.IsEnableVibration, true);
        isHasGameData = Persistence.GetValue<bool>(SaveKeys.IsHasGameData);
        gameClearedCount = Persistence.GetValue<int>(SaveKeys.GameClearedCount);
        isGameCleared = Persistence.GetValue<bool>(SaveKeys.IsGameCleared);
        isFlashLightOn = Persistence.GetValue<bool>(SaveKeys.IsFlashLightOn, true);
    }
    
    public void AddCoin(int count)
    {
        // The += goes through the Coin setter and fires its change event. The coin sound plays on
        // subtraction too, and nothing stops a negative balance: 3 coins with SubCoin(5) leaves
        // -2.
        Coin += count;
        NotificationCenter.Instance.PostNotification("MSG_UPDATE_COIN", null);
        GameManager.Sound.PlaySE(Sounds.se_getmoney);
        Persistence.SetValue(SaveKeys.CoinCount, coinCount.EncryptedValue);
        Persistence.Save();
    }

    public void SubCoin(int count)
    {
        AddCoin(-count);
    }

    public static int GetTotalMarkCount()
    {
        return 10;
    }

    public static int GetCurrentMarkCount()
    {
        int result = 0;
        for (int i = 1; i <= GetTotalMarkCount(); i++)
        {
            // Builds names love_mark_01 to love_mark_10 with the D2 format and counts each mark
            // whose status is 2 or 4.
            string flagName = "love_mark_" + i.ToString("D2");
            int status = FlagManager.Instance.GetFlagStatus(flagName);
            if (status == 2 || status == 4)
            {
                result++;
            }
        }
        return result;
    }
}
