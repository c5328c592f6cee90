using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is the internal interface that clients of mobile ad SDKs will use.
    // These expose the same features as the non-internal interfaces without
    // interacting directly with plugin level-types.
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// The result comes only through the two events above, so attach handlers before loading.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
