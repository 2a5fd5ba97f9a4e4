// Stand-in for Unity Ads: no ad service. Initialize is recorded, an ad is ready once it has been
// called, and Show prints that an ad was shown and reports it as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>The game id given to Initialize; null before.</summary>
        public static string gameId;
        public static bool allowPrecache;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string appId, bool testMode) { gameId = appId; }

        public static bool isReady(string zoneId) { return gameId != null; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Console.WriteLine("ad: shown");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
