// Stand-in for the Heyzap ad plug-in: once started with a publisher ID, an ad is available when fetched;
// how the viewer closed a shown rewarded ad is told by the host or a test through Close.
namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;

        public static void Start(string publisherId, int options) { started |= !string.IsNullOrEmpty(publisherId); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static bool fetched, shown;
        static AdDisplayListener listener;

        public static void Fetch() { fetched |= HeyzapAds.started; }
        public static void fetch() { Fetch(); }
        public static bool isAvailable() { return fetched; }

        public static void Show()
        {
            shown = fetched;
            fetched = false;
        }

        public static void show() { Show(); }
        public static void setDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void Close(bool watchedToEnd)
        {
            if (!shown) return;
            shown = false;
            listener?.Invoke(watchedToEnd ? "incentivized_result_complete" : "incentivized_result_incomplete", "");
        }

        internal static void Clear()
        {
            fetched = shown = HeyzapAds.started = false;
            listener = null;
            HZVideoAd.fetched = false;
            HZVideoAd.shown = HZInterstitialAd.shown = 0;
        }
    }

    public static class HZVideoAd
    {
        internal static bool fetched;
        public static int shown;
        public static void Fetch() { fetched |= HeyzapAds.started; }

        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            shown++;
        }
    }

    public static class HZInterstitialAd
    {
        public static int shown;
        public static void Show() { shown++; }
    }
}
