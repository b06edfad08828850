/*
 * Lists native ad formats; custom template is the only one.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
