// Stands in for the Adfurikun SDK's movie interstitial helper: a plain stand-in, no ads are served.
using UnityEngine;

public class AdfurikunMovieInterstitialUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { NONE, PREPARE_SUCCESS, START, FINISH, ERROR, CLOSE }

    public void setMovieInterstitialSrcObject(GameObject obj)
    {
        Debug.Log("AdfurikunMovieInterstitialUtility.setMovieInterstitialSrcObject " + obj.name);
    }
}
