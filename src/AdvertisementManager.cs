/*
 * Singleton front for ads. It uses Unity Ads for rewarded movies, Native for interstitials, and
 * Adfurikun utility objects found by name in the scene for banner, custom size, interstitial and
 * wall ads. Initialize runs once from the Singleton Awake: it starts Unity Ads and hands this
 * GameObject to the two Adfurikun movie utilities. The public callbacks unpack ArrayList payloads
 * of status, app name and network key, and log each step. Every banner-style helper looks up its
 * utility again on each call and does nothing if the object or component is missing.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementManager : Singleton<AdvertisementManager>
{
    /// <summary>
    /// Read only by the FINISH branch of MovieRewardCallback, which skips it when it is null.
    /// </summary>
    private System.Action<AdvertisementManager.MovieAdvertisementResult> MovieAdvertisementResultCallback;

    private string ADFURIKUN_APPID = "YOUR_ADFURIKUN_APP_ID";

    public void ShowBanner()
    {
        // ShowBanner and HideBanner both act on banner index 0 through the shared lookup helper,
        // differing only in the show flag.
        ShowAdfurikunBannerAd(0, true);
        Debug.Log("ShowBanner");
    }

    public void HideBanner()
    {
        ShowAdfurikunBannerAd(0, false);
        Debug.Log("HideBanner");
    }

    // ********************************************************************************
    // -===- 初期化 -===-
    // ********************************************************************************
    protected override void Initialize()
    {
        // 初期化
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        // 初期化
        GameObject om = GameObject.Find("AdfurikunMovieRewardUtility");
        // These lookups have no null checks, unlike the helpers below, so both movie utility
        // objects and their components must be in the scene when this singleton wakes, or
        // Initialize throws.
        GameObject oi = GameObject.Find("AdfurikunMovieInterstitialUtility");
        AdfurikunMovieRewardUtility amr = om.GetComponent<AdfurikunMovieRewardUtility>();
        AdfurikunMovieInterstitialUtility ami = oi.GetComponent<AdfurikunMovieInterstitialUtility>();

        // 送信オブジェクト(実行アクティブファイルにアタッチ)名を登録
        amr.setMovieRewardSrcObject(gameObject);
        // Each movie utility is given this GameObject as its source object; the status payloads
        // are handled by the two public callback methods further down.
        ami.setMovieInterstitialSrcObject(gameObject);
    }

    // ********************************************************************************
    // バナー表示
    // ********************************************************************************

    private void ShowAdfurikunBannerAd(int index, bool show)
    {
        // The utility is found by name on every call; when either the object or its component is
        // missing, the show or hide request is silently dropped.
        GameObject obj = GameObject.Find("AdfurikunUtility");
        if (obj != null)
        {
            AdfurikunUtility utility = obj.GetComponent<AdfurikunUtility>();
            if (utility != null)
            {
                if (show)
                {
                    utility.showBannerAd(index);
                }
                else
                {
                    utility.hideBannerAd(index);
                }
            }
        }
    }

    /// <summary>
    /// Same lookup-and-skip pattern as the banner helper, but toggling the custom size ad at the
    /// given index.
    /// </summary>
    private void ShowAdfurikunCustomSizeAd(int index, bool show)
    {
        GameObject obj = GameObject.Find("AdfurikunUtility");
        if (obj != null)
        {
            AdfurikunUtility utility = obj.GetComponent<AdfurikunUtility>();
            if (utility != null)
            {
                if (show)
                {
                    utility.showCustomSizeAd(index);
                }
                else
                {
                    utility.hideCustomSizeAd(index);
                }
            }
        }
    }

    /// <summary>
    /// Unlike the banner calls, this passes this GameObject along with the index when showing an
    /// interstitial.
    /// </summary>
    private void ShowAdfurikunIntersAd(int index)
    {
        GameObject obj = GameObject.Find("AdfurikunUtility");
        if (obj != null)
        {
            AdfurikunUtility utility = obj.GetComponent<AdfurikunUtility>();
            if (utility != null)
            {
                utility.showIntersAd(gameObject, index);
            }
        }
    }

    /// <summary>
    /// Cancels an interstitial through the same name lookup, doing nothing when the utility is
    /// absent.
    /// </summary>
    private void CancelAdfurikunIntersAd()
    {
        GameObject obj = GameObject.Find("AdfurikunUtility");
        if (obj != null)
        {
            AdfurikunUtility utility = obj.GetComponent<AdfurikunUtility>();
            if (utility != null)
            {
                utility.cancelIntersAd();
            }
        }
    }

    /// <summary>
    /// Shows a wall ad, passing this GameObject, with the same silent skip when the utility is
    /// missing.
    /// </summary>
    private void ShowAdfurikunWallAd()
    {
        GameObject obj = GameObject.Find("AdfurikunUtility");
        if (obj != null)
        {
            AdfurikunUtility utility = obj.GetComponent<AdfurikunUtility>();
            if (utility != null)
            {
                utility.showWallAd(gameObject);
            }
        }
    }

    /// <summary>
    /// Handlers named for interstitial and wall ad events; apart from the warning on close, they
    /// take no action.
    /// </summary>
    private void AdfurikunIntersAdCustomClose(int index)
    {
    }

    private void AdfurikunIntersAdClose(int index)
    {
        Debug.LogWarning("AdfurikunIntersAdClose ");
    }

    private void AdfurikunIntersAdNotDisplayed(int index)
    {
    }

    private void AdfurikunWallAdClose()
    {
    }

    private void AdfurikunWallAdNotDisplayed()
    {
    }

    // ********************************************************************************
    // 動画
    // ********************************************************************************

    public enum MovieAdvertisementResult
    {
        /// <summary>
        /// Finished is also delivered outside ShowMovie, through MovieAdvertisementResultCallback
        /// when the Adfurikun reward movie reports FINISH.
        /// </summary>
        Unready,
        Failed,
        Skipped,
        Finished,
    }

    /// <summary>
    /// callback must not be null: Unready is invoked at once when no ad is ready; a shown ad
    /// reports Finished, Skipped or Failed.
    /// </summary>
    public void ShowMovie(System.Action<AdvertisementManager.MovieAdvertisementResult> callback)
    {
        // IsReady is called with no placement, and Show is then called with a null placement id,
        // so both the check and the playback use the same default.
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            // This lambda runs later, when Unity Ads reports the outcome, not during ShowMovie
            // itself. Any result other than Finished or Skipped is mapped to Failed.
            options.resultCallback = r =>
            {
                if (r == ShowResult.Finished) callback.Invoke(MovieAdvertisementResult.Finished);
                else if (r == ShowResult.Skipped) callback.Invoke(MovieAdvertisementResult.Skipped);
                else callback.Invoke(MovieAdvertisementResult.Failed);
            };
            Advertisement.Show(null, options);
        }
        else
        {
            callback.Invoke(MovieAdvertisementResult.Unready);
        }
    }

    // ********************************************************************************
    // インタースティシャル
    // ********************************************************************************

    public void ShowInterstitial()
    {
        Debug.Log("ShowInterstitial");
        // Interstitials go through Native here rather than through the Adfurikun interstitial
        // helper above.
        Native.DisplayInterstitial();
    }

    // ********************************************************************************
    // コールバック
    // ********************************************************************************

    public void MovieRewardCallback(ArrayList vars)
    {
        // vars must hold the status, app name and network key at indexes 0, 1 and 2, in that
        // order; a shorter list or different types make these casts throw.
        AdfurikunMovieRewardUtility.ADF_MovieStatus status =
            (AdfurikunMovieRewardUtility.ADF_MovieStatus)vars[0];
        string appName = (string)vars[1];
        string adNetworkKey = (string)vars[2];

        GameObject obj = GameObject.Find("AdfurikunMovieRewardUtility");
        AdfurikunMovieRewardUtility amr = obj.GetComponent<AdfurikunMovieRewardUtility>();

        switch (status)
        {
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.NONE:
                addLog("" + appName + ":準備が未完了");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_SUCCESS:
                addLog("" + appName + ":準備完了");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.START:
                addLog("" + appName + ":再生開始(" + adNetworkKey + ")");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISH:
                addLog("" + appName + ":再生完了");
                // FINISH is the only status with follow-up: the stored callback if one is set,
                // then Native.OnMovieCompleted whether or not a callback exists.
                if (MovieAdvertisementResultCallback != null)
                {
                    MovieAdvertisementResultCallback.Invoke(AdvertisementManager.MovieAdvertisementResult.Finished);
                }
                Native.OnMovieCompleted();
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.ERROR:
                addLog("" + appName + ":再生失敗");
                break;

            case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
                addLog("" + appName + ":動画を閉じた");
                break;

            // A status outside the listed cases returns without logging anything.
            default:
                return;
        }
    }

    public void MovieInterstitialCallback(ArrayList vars)
    {
        // Uses the same payload layout as MovieRewardCallback, but every interstitial status is
        // only logged, with no callback or Native call.
        AdfurikunMovieInterstitialUtility.ADF_MovieStatus status =
            (AdfurikunMovieInterstitialUtility.ADF_MovieStatus)vars[0];
        string appName = (string)vars[1];
        string adNetworkKey = (string)vars[2];

        GameObject obj = GameObject.Find("AdfurikunMovieInterstitialUtility");
        AdfurikunMovieInterstitialUtility ami = obj.GetComponent<AdfurikunMovieInterstitialUtility>();

        switch (status)
        {
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.NONE:
                addLog("" + appName + ":インタースティシャル準備が未完了");
                break;

            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.PREPARE_SUCCESS:
                addLog("" + appName + ":インタースティシャル準備完了");
                break;

            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.START:
                addLog("" + appName + ":インタースティシャル再生開始(" + adNetworkKey + ")");
                break;

            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FINISH:
                addLog("" + appName + ":インタースティシャル再生完了");
                break;

            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.ERROR:
                addLog("" + appName + ":インタースティシャル再生失敗");
                break;

            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.CLOSE:
                addLog("" + appName + ":インタースティシャル動画を閉じた");
                break;

            default:
                return;
        }
    }

    private void addLog(string str)
    {
        // Wraps the message in a size tag for rich-text console display, and prefixes the local
        // time as hours, minutes and seconds followed by a colon.
        Debug.Log("<size=18>" + System.DateTime.Now.ToString("HH:mm:ss: ") + str + "</size>\n");
    }
}
