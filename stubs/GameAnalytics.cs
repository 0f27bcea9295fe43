// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics): initialisation, printed.
using System;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Console.WriteLine("GameAnalytics: initialize");
        }
    }
}
