// Stand-in for the Appodeal plug-in's API: each call goes to the client that the project's
// AppodealAdsClientFactory returns.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1, BANNER = 4, BANNER_BOTTOM = 8, REWARDED_VIDEO = 128;

        static IAppodealAdsClient client;

        static IAppodealAdsClient getInstance() => client ??= AppodealAdsClientFactory.GetAppodealAdsClient();

        public static void initialize(string appKey, int adTypes) => getInstance().initialize(appKey, adTypes);
        public static bool show(int adTypes) => getInstance().show(adTypes);
        public static bool isLoaded(int adTypes) => getInstance().isLoaded(adTypes);
        public static void setSmartBanners(bool value) => getInstance().setSmartBanners(value);
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => getInstance().setRewardedVideoCallbacks(listener);
    }
}
