// Stand-in for the maker's ads service (its wrapper of the Appodeal ad network). No ad network is here:
// no ad is ever loaded, an ad asked for answers at once that it was not watched, and the banner is only
// remembered as shown or hidden; BannerShown is never raised.
using System;

namespace Hive.Ads
{
    public enum AppodealAdType
    {
        Interstitial,
        RewardedVideo,
        SkippableVideo
    }

    public enum AppodealBannerAnchor
    {
        Bottom
    }

    public class AppodealResult
    {
        internal AppodealResult(bool watched)
        {
            Watched = watched;
        }

        public bool Watched { get; private set; }
    }

    public static class Appodeal
    {
        /// <summary>True between ShowBanner and HideBanner.</summary>
        public static bool bannerVisible { get; private set; }

        /// <summary>Raised when a banner ad appears; none ever does here.</summary>
        public static event Action BannerShown
        {
            add { }
            remove { }
        }

        public static void Start()
        {
        }

        public static void ShowBanner(AppodealBannerAnchor anchor)
        {
            bannerVisible = true;
        }

        public static void HideBanner()
        {
            bannerVisible = false;
        }

        public static bool IsLoaded(AppodealAdType type)
        {
            return false;
        }

        /// <summary>Answers at once that the ad was not watched.</summary>
        public static void ShowAd(AppodealAdType type, Action<AppodealAdType, AppodealResult> callback)
        {
            callback(type, new AppodealResult(false));
        }

        internal static void Reset()
        {
            bannerVisible = false;
        }
    }
}
