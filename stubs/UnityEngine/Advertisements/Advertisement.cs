// Stands in for the Unity Ads SDK (UnityEngine.Advertisements): a plain stand-in, no ads are served; a shown ad reports it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Advertisement.Initialize " + gameId + " testMode=" + testMode);
            initialized = true;
        }

        public static bool IsReady() { return initialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show " + (placementId ?? "(default)"));
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
