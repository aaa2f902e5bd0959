// Stand-in for the Unity Ads service (not the service itself): no ad is fetched or shown. An ad
// is ready and finishes unless a test sets Ready or Result otherwise.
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
        public static bool Ready = true;
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string placementId) { return Ready; }
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Host.Print("[ad] " + placementId + ": " + Result);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(Result);
        }
    }
}
