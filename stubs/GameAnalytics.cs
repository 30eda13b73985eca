// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics), an analytics service: it
// only records that it was started. Nothing is sent anywhere.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static bool initialized { get; internal set; }

        public static void Initialize() => initialized = true;
    }
}
