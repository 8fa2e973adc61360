/*
 * The hint list panel. Each time it shows, it rebuilds its rows from MasterDatas.Hints, filtered
 * by flag status and clear count. It then moves status-2 flags to 4, commits them and hides the
 * HUD's new-hint icon. Update drives the free-coin movie button from the interval timer.
 */
using UnityEngine;

public class HintPanel : Panel
{
    public Transform HintParent;
    public HintItem HintItemPrefab;

    public tk2dTextMesh CoinLabel;
    public HintDetailPanel Detail;

    public tk2dTextMesh MovieLabel;
    public tk2dBaseSprite MovieButton;
    public tk2dBaseSprite MovieIcon;

    public tk2dUIScrollableArea ScrollableArea;

    protected override void OnEscape()
    {
        // Escape closes this panel only when no detail panel, shop or dialog is on top, so escape
        // reaches the topmost one first.
        if (!Detail.gameObject.activeInHierarchy 
            && !Singleton<GUIGroup>.Instance.Shop.gameObject.activeInHierarchy
            && Singleton<GUIGroup>.Instance.DialogParent.childCount == 0)
        {
            base.OnEscape();
        }
    }

    protected override void OnPanelShowing()
    {
        base.OnPanelShowing();

		
        // Removes rows from the previous showing so they are not duplicated.
        HintParent.Clear();

        int count = 0;

        foreach (HintData item in MasterDatas.Hints)
        {
            // A hint is listed when it has no flag or its flag status is 2 or 4.
            if (string.IsNullOrEmpty(item.Flag)
                || FlagManager.Instance.GetFlagStatus(item.Flag) == 2
                || FlagManager.Instance.GetFlagStatus(item.Flag) == 4)
            {
                // For a scene like "2_room", the leading number must not exceed GameClearedCount,
                // so it stays hidden until two clears. A scene with no '_' always passes. A
                // non-numeric prefix makes Convert.ToInt32 throw.
                string[] splits = item.Scene.Split('_');
                if (splits.Length > 1 && System.Convert.ToInt32(splits[0]) > PlayerDatas.Instance.GameClearedCount)
                    continue;

                HintItem hi = GameManager.Instantiate<HintItem>(HintItemPrefab);
                hi.transform.parent = HintParent;
                hi.Initialize(item);
                // Rows stack downward 100 units apart, so five rows span 500, which matches the
                // ContentLength set below.
                hi.transform.localPosition = new Vector3(0, count * -100, 0);
                count++;
            }
        }

        ScrollableArea.ContentLength = count * 100;

        // Moving status 2 to 4 after display means HUD.OnFlagChanged, which looks only for 2, will
        // not relight the icon for these hints.
        foreach (HintData item in MasterDatas.Hints)
        {
            if (!string.IsNullOrEmpty(item.Flag)
                && FlagManager.Instance.GetFlagStatus(item.Flag) == 2)
            {
                FlagManager.Instance.SetFlagStatus(item.Flag, 4);
            }
        }

        FlagManager.Instance.UpdateFlags(string.Empty);
        FlagManager.Instance.Commit();

        Singleton<GUIGroup>.Instance.HUD.NewHintIcon.gameObject.SetActive(false);
    }

    #region Button Click
    public void ShowShop()
    {
        Singleton<GUIGroup>.Instance.Shop.Show();
    }
    public void ShowMovie()
    {
        Singleton<GUIGroup>.Instance.HUD.Movie();
    }

    /// <summary>
    /// Runs every frame. While the timer runs, the movie button shows a countdown, is greyed and
    /// has its collider disabled. At "--:--" it is re-enabled at full colour.
    /// </summary>
    protected override void Update()
    {
        base.Update();

       

			string text = GameController.Instance.intervalHealer.GetTimeRemaining(1);

			if ("--:--" != text)
			{
				MovieLabel.text = Strings.LK_HINT_FREE_COIN_TIME.Format(text);
                MovieIcon.color = MovieButton.color = new Color(0.4f, 0.4f, 0.4f, 1.0f);
				MovieButton.boxCollider2D.enabled = false;
			}
			else
			{
				MovieLabel.text = Strings.LK_HINT_FREE_COIN.Format();
				MovieIcon.color = MovieButton.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				MovieButton.boxCollider2D.enabled = true;
			}
        
    }
    #endregion
}
