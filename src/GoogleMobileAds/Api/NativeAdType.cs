/*
 * Enumerates native ad kinds; CustomTemplate is the sole member and the zero default.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate,
    }
}
