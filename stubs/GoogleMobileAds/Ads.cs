// Stand-in for the Google Mobile Ads plug-in, not the plug-in itself: there is no network and no ad.
// A load succeeds at once, and a shown ad is counted so the host can show it.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static bool initialized;

        public static void Initialize(string appId)
        {
            initialized = true;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        public static int shown;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Uses the ad up: IsLoaded is false until the next load.
        public void Show()
        {
            if (loaded) shown++;
            loaded = false;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
