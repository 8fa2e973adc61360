// Stands in for the Adfurikun SDK's banner/interstitial/wall helper: a plain stand-in, no ads are served; a shown ad reports it was closed after being seen.
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
    public void showBannerAd(int index) { Debug.Log("AdfurikunUtility.showBannerAd " + index); }
    public void hideBannerAd(int index) { Debug.Log("AdfurikunUtility.hideBannerAd " + index); }
    public void showCustomSizeAd(int index) { Debug.Log("AdfurikunUtility.showCustomSizeAd " + index); }
    public void hideCustomSizeAd(int index) { Debug.Log("AdfurikunUtility.hideCustomSizeAd " + index); }

    public void showIntersAd(GameObject src, int index)
    {
        Debug.Log("AdfurikunUtility.showIntersAd " + index);
        src.SendMessage("AdfurikunIntersAdClose", index, SendMessageOptions.DontRequireReceiver);
    }

    public void cancelIntersAd() { Debug.Log("AdfurikunUtility.cancelIntersAd"); }

    public void showWallAd(GameObject src)
    {
        Debug.Log("AdfurikunUtility.showWallAd");
        src.SendMessage("AdfurikunWallAdClose", SendMessageOptions.DontRequireReceiver);
    }
}
