// Stand-in for the GameAnalytics SDK. Nothing is sent anywhere: each event the game reports is kept, in
// order, in GameAnalytics.events, where a test or the example can read it.
using System.Collections.Generic;
using Hive.InAppPurchases;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Undefined = 0,
        Start = 1,
        Complete = 2,
        Fail = 3
    }

    /// <summary>A progression event; score is null when none was given.</summary>
    public record GAProgressionEvent(GAProgressionStatus status, string progression, int? score);

    public record GADesignEvent(string eventName, float value);

    public record GABusinessEvent(InAppProduct product, string itemType, string itemId, string cartType, string receipt, string signature);

    public static class GameAnalytics
    {
        /// <summary>Every event sent, in order: GAProgressionEvent, GADesignEvent and GABusinessEvent records.</summary>
        public static readonly List<object> events = new List<object>();

        public static void Start()
        {
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression)
        {
            events.Add(new GAProgressionEvent(progressionStatus, progression, null));
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression, int score)
        {
            events.Add(new GAProgressionEvent(progressionStatus, progression, score));
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            events.Add(new GADesignEvent(eventName, eventValue));
        }

        public static void NewBusinessEvent(InAppProduct product, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            events.Add(new GABusinessEvent(product, itemType, itemId, cartType, receipt, signature));
        }

        internal static void Reset()
        {
            events.Clear();
        }
    }
}
