// Stand-in for the ad service, not the service: shows nothing and answers at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // The result every ad gives; a test may ask for another.
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId)
        {
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            showOptions.resultCallback?.Invoke(result);
        }
    }
}
