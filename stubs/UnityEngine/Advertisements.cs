// Stand-in for the ad service (UnityEngine.Advertisements): no ad is shown; once initialized, every
// placement is ready and every ad ends Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback(ShowResult.Finished);
    }
}
