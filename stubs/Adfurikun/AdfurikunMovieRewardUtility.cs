// Stands in for the Adfurikun SDK's movie reward helper: a plain stand-in, no ads are served.
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { NONE, PREPARE_SUCCESS, START, FINISH, ERROR, CLOSE }

    public void setMovieRewardSrcObject(GameObject obj)
    {
        Debug.Log("AdfurikunMovieRewardUtility.setMovieRewardSrcObject " + obj.name);
    }
}
