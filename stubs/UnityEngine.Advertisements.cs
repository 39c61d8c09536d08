// Stand-in for the Unity Ads service (UnityEngine.Advertisements), not a rebuilt SDK: it shows
// nothing, prints one line for each banner, interstitial or video asked for, and tells a video's
// result callback how it ended (finished, unless a test says otherwise).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>How the stand-in's videos end; only a test sets it to anything but Finished.</summary>
        public static ShowResult videoResult = ShowResult.Finished;

        public static void Initialize(string gameId) { }

        public static void Show(string placementId, ShowOptions options = null)
        {
            Console.WriteLine(options == null ? "[ads] interstitial: " + placementId : "[ads] video: " + placementId);
            if (options != null && options.resultCallback != null) options.resultCallback(videoResult);
        }

        public static class Banner
        {
            public static void Show(string placementId) { Console.WriteLine("[ads] banner: " + placementId); }
        }
    }
}
