// Stand-in for the engine maker's ad service (UnityEngine.Advertisements): ready once initialised with an
// ID; how the viewer closed a shown ad reaches its callback when the host or a test calls Close.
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
        public static string gameId;
        public static bool testMode;
        public static int shown;
        static ShowOptions pending;

        public static void Initialize(string id) { Initialize(id, false); }

        public static void Initialize(string id, bool test)
        {
            gameId = id;
            testMode = test;
        }

        public static bool IsReady() { return !string.IsNullOrEmpty(gameId); }
        public static bool IsReady(string placementId) { return IsReady(); }
        public static void Show() { Show(null, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!IsReady()) return;
            shown++;
            pending = options;
        }

        public static void Close(ShowResult result)
        {
            ShowOptions options = pending;
            pending = null;
            options?.resultCallback?.Invoke(result);
        }

        internal static void Clear()
        {
            gameId = null;
            testMode = false;
            shown = 0;
            pending = null;
        }
    }
}
