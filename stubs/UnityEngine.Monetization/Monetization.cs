// Stand-in for the ad service (not rebuilt): once initialised every placement is ready, and an ad
// plays at once to its end.
namespace UnityEngine.Monetization
{
    public enum ShowResult { Failed, Skipped, Finished }

    public delegate void FinishCallback(ShowResult result);

    public class ShowAdCallbacks
    {
        public FinishCallback finishCallback;
    }

    public class PlacementContent
    {
        public string placementId;
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show() { Show(null); }

        public void Show(ShowAdCallbacks callbacks)
        {
            Debug.Log("ad played: " + placementId);
            callbacks?.finishCallback?.Invoke(ShowResult.Finished);
        }
    }

    public static class Monetization
    {
        static bool initialized;
        public static bool isSupported = true;

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady(string placementId) { return initialized; }
        public static PlacementContent GetPlacementContent(string placementId) { return new ShowAdPlacementContent { placementId = placementId }; }
    }
}
