// Stand-in for the Appodeal ad network: prints each call on one line, counts an ad type as loaded
// once it is initialised (a banner placement once BANNER is), and plays a loaded rewarded video
// through to the callbacks of the listener set last. No ad is fetched or shown.
using System;
using System.Linq;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        int loaded;
        IRewardedVideoAdListener listener;

        static void Print(string call, object value) => Console.WriteLine("Appodeal: " + call + " " + value);

        static string Names(int adTypes) => string.Join("|", typeof(Appodeal).GetFields()
            .Where(f => (adTypes & (int)f.GetValue(null)) != 0).Select(f => f.Name));

        bool Loaded(int adTypes) => adTypes != 0 && (loaded & adTypes) == adTypes;

        public void initialize(string appKey, int adTypes)
        {
            Print("initialize", Names(adTypes));
            loaded |= adTypes | ((adTypes & Appodeal.BANNER) != 0 ? Appodeal.BANNER_BOTTOM : 0);
        }

        public bool show(int adTypes)
        {
            Print("show", Names(adTypes));
            if (!Loaded(adTypes)) return false;
            if (adTypes == Appodeal.REWARDED_VIDEO && listener != null)
            {
                listener.onRewardedVideoShown();
                listener.onRewardedVideoFinished(1, "reward");
                listener.onRewardedVideoClosed();
            }
            return true;
        }

        public bool isLoaded(int adTypes)
        {
            Print("isLoaded", Names(adTypes));
            return Loaded(adTypes);
        }

        public void setSmartBanners(bool value) => Print("setSmartBanners", value);

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            Print("setRewardedVideoCallbacks", listener.GetType().Name);
            this.listener = listener;
        }
    }
}
