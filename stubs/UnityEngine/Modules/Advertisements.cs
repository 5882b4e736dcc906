// Stand-in for the legacy Unity Ads API (no Unity here, no ad network): no ad is ever ready and every Show reports Failed.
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
        public static bool isInitialized { get; private set; }
        public static bool debugMode { get; set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Host.Out.WriteLine("[ad] Unity Ads: initialized with game id " + gameId + "; no ad network");
        }

        public static bool IsReady(string placementId) => false;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Host.Out.WriteLine("[ad] Unity Ads: show '" + placementId + "' requested; no ad network, result Failed");
            showOptions?.resultCallback?.Invoke(ShowResult.Failed);
        }
    }
}
