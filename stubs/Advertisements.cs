// Stand-in for the ad service (UnityEngine.Advertisements) and the GameCenter platform namespace:
// no ads are fetched. Initialize makes ads ready, Show reports the ad as watched to the end, and the
// banner's state is recorded. A test may set noFill to have no ad ready.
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
        static bool initialized;
        public static bool noFill;

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool IsReady() { return initialized && !noFill; }

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Print("ad: " + (placementId ?? "video") + " watched");
            if (options != null && options.resultCallback != null) { options.resultCallback(ShowResult.Finished); }
        }

        internal static void Reset()
        {
            initialized = noFill = Banner.isShowing = false;
        }

        public static class Banner
        {
            public static bool isShowing;
            public static void Show(string placementId)
            {
                isShowing = true;
                Engine.Print("ad: banner shown");
            }
            public static void Hide()
            {
                isShowing = false;
                Engine.Print("ad: banner hidden");
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>The platform itself is not here; the scripts only import its namespace.</summary>
    public class GameCenterPlatform
    {
    }
}
