/*
 * Returns a new Android-backed ads client each time it is called.
 */
using AppodealAds.Unity.Android;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity {
    class AppodealAdsClientFactory {
        internal static IAppodealAdsClient GetAppodealAdsClient() { return new AndroidAppodealClient(); }
    }
}
