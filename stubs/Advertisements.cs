// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements, legacy API). An ad service can't be had
// here: once initialised every placement is ready, and Show reports the ad and answers Finished on the
// next frame, as a watched video would.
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
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Engine.Report("ads initialised: " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Report("ad shown: " + placementId);
            Engine.Schedule(0f, () => { if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished); });
        }
    }
}
