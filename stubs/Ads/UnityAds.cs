// Stand-in for the engine's ads service (UnityEngine.Advertisements): each call prints one line;
// nothing is ever ready and no result comes back unless a test's own call sets it.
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
        public static bool ready;
        /// <summary>The result Show hands to the callback, if a test sets one.</summary>
        public static ShowResult? result;

        public static void Initialize(string gameId) { AdLog.Print("Advertisement.Initialize", gameId); }
        public static bool IsReady(string placementId = null) { AdLog.Print("Advertisement.IsReady", placementId); return ready; }
        public static void Show() { AdLog.Print("Advertisement.Show"); }

        public static void Show(string placementId, ShowOptions options)
        {
            AdLog.Print("Advertisement.Show", placementId);
            if (result.HasValue) options.resultCallback?.Invoke(result.Value);
        }
    }
}
