// Stand-in for the Appodeal plug-in's client interface: the calls that Api/Appodeal hands on.
namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void initialize(string appKey, int adTypes);
        bool show(int adTypes);
        bool isLoaded(int adTypes);
        void setSmartBanners(bool value);
        void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
    }
}
