// Stand-in for Unity Analytics' standard events (no Unity here, no analytics service): each event is printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public enum StoreType { Soft, Premium }

    public static class AnalyticsEvent
    {
        /// <summary>
        /// Always returns Ok after printing the event. Unity's AnalyticsEvent sends the event to
        /// the analytics service and can return other results, such as NotInitialized or
        /// TooManyItems.
        /// </summary>
        static AnalyticsResult Send(string eventName, IDictionary<string, object> eventData, params (string key, object value)[] args)
        {
            var parts = args.Where(a => a.value != null).Select(a => a.key + "=" + a.value);
            if (eventData != null) parts = parts.Concat(eventData.Select(kv => kv.Key + "=" + kv.Value));
            Host.Out.WriteLine("[analytics] " + eventName + " " + string.Join(", ", parts));
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
            => Send(customEventName, eventData);

        public static AnalyticsResult ScreenVisit(string screenName, IDictionary<string, object> eventData = null)
            => Send("screen_visit", eventData, ("screen_name", screenName));

        public static AnalyticsResult GameStart(IDictionary<string, object> eventData = null)
            => Send("game_start", eventData);

        public static AnalyticsResult StoreOpened(StoreType storeType, IDictionary<string, object> eventData = null)
            => Send("store_opened", eventData, ("type", storeType));

        public static AnalyticsResult LevelStart(string levelName, IDictionary<string, object> eventData = null)
            => Send("level_start", eventData, ("level_name", levelName));

        public static AnalyticsResult LevelComplete(string levelName, IDictionary<string, object> eventData = null)
            => Send("level_complete", eventData, ("level_name", levelName));

        public static AnalyticsResult LevelFail(string levelName, IDictionary<string, object> eventData = null)
            => Send("level_fail", eventData, ("level_name", levelName));

        public static AnalyticsResult TutorialComplete(string tutorialId = null, IDictionary<string, object> eventData = null)
            => Send("tutorial_complete", eventData, ("tutorial_id", tutorialId));

        public static AnalyticsResult AdOffer(bool rewarded, string network = null, string placementId = null, IDictionary<string, object> eventData = null)
            => Send("ad_offer", eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId));

        public static AnalyticsResult AdComplete(bool rewarded, string network = null, string placementId = null, IDictionary<string, object> eventData = null)
            => Send("ad_complete", eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId));

        public static AnalyticsResult AdSkip(bool rewarded, string network = null, string placementId = null, IDictionary<string, object> eventData = null)
            => Send("ad_skip", eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId));

        public static AnalyticsResult PostAdAction(bool rewarded, string network = null, string placementId = null, IDictionary<string, object> eventData = null)
            => Send("post_ad_action", eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId));
    }
}
