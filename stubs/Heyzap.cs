// Stand-in for the Heyzap ad plug-in: an ad is available once fetched; how the viewer closed a shown
// rewarded ad is told by the host or a test through Close.
namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static bool fetched, shown;
        static AdDisplayListener listener;

        public static void Fetch() { fetched = true; }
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
            fetched = shown = false;
            listener = null;
            HZVideoAd.fetched = false;
            HZVideoAd.shown = HZInterstitialAd.shown = 0;
        }
    }

    public static class HZVideoAd
    {
        internal static bool fetched;
        public static int shown;
        public static void Fetch() { fetched = true; }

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
