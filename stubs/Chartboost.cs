// Stand-in for the Chartboost ad plug-in: an ad is ready once cached; the host or a test says through
// CompleteRewardedVideo that the viewer watched a shown rewarded video to its end.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), videos = new HashSet<CBLocation>();
        static CBLocation shownVideo;
        public static int interstitialsShown;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        /// <summary>
        /// Caching makes the ad ready at once in this stub, unlike Chartboost, which fetches it
        /// over the network and reports it later through didCacheInterstitial.
        /// </summary>
        public static void cacheInterstitial(CBLocation location) { interstitials.Add(location); }
        public static bool hasInterstitial(CBLocation location) { return interstitials.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (interstitials.Remove(location)) interstitialsShown++;
        }

        public static void cacheRewardedVideo(CBLocation location) { videos.Add(location); }
        public static bool hasRewardedVideo(CBLocation location) { return videos.Contains(location); }

        public static void showRewardedVideo(CBLocation location)
        {
            if (videos.Remove(location)) shownVideo = location;
        }

        public static void CompleteRewardedVideo(int reward)
        {
            if (shownVideo == null) return;
            CBLocation location = shownVideo;
            shownVideo = null;
            didCompleteRewardedVideo?.Invoke(location, reward);
        }

        internal static void Clear()
        {
            interstitials.Clear();
            videos.Clear();
            shownVideo = null;
            interstitialsShown = 0;
            didCompleteRewardedVideo = null;
        }
    }
}
