// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): a video is ready while the device is
// online; showing it prints a line and reports ShowResult.Finished.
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
        public static bool IsReady() => Application.internetReachability != NetworkReachability.NotReachable;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity video ad shown");
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
