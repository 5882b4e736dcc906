// Stand-in for the GameAnalytics SDK's GA_Wrapper (no Unity here, no analytics service): each business event is printed.
using UnityEngine;

namespace GameAnalyticsSDK.Wrapper
{
    public static class GA_Wrapper
    {
        public static void AddBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Host.Out.WriteLine("[analytics] GameAnalytics business: " + amount + " " + currency + ", " + itemType + "/" + itemId + " (" + cartType + ")");
        }

        /// <summary>
        /// The receipt and signature are printed and never checked, and no event leaves the
        /// process, unlike the SDK, which sends it to GameAnalytics.
        /// </summary>
        public static void AddBusinessEventWithReceipt(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string store, string signature)
        {
            Host.Out.WriteLine("[analytics] GameAnalytics business: " + amount + " " + currency + ", " + itemType + "/" + itemId + " (" + cartType + "), store " + store + ", receipt " + receipt + ", signature " + signature);
        }
    }
}
