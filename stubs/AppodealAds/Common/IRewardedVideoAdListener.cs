// Stand-in for the Appodeal plug-in's rewarded-video listener: the callbacks that the stand-in network makes.
namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}
