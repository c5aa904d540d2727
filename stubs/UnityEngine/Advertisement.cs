// Stand-in of Unity Ads: no ad network; it logs what it shows and hands the rewarded result back on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static string gameId;
        public static bool testMode, initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            // Any placement counts as ready once Initialize has run, unlike Unity Ads, which waits
            // for that placement's ad to load.
            return initialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show " + placementId);
            Engine.later.Add(() => options.resultCallback(ShowResult.Finished));
        }

        public static class Banner
        {
            public static void Show(string placementId)
            {
                Debug.Log("Advertisement.Banner.Show " + placementId);
            }
        }
    }
}
