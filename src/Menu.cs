/*
 * Sets up ads for the main menu and loads the game scene when Play is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class MEnu : MonoBehaviour, IRewardedVideoAdListener
{
	public bool test;

	void Start ()
	{
		Appodeal.setSmartBanners(false);
		// Turns on the interstitial, rewarded video and banner ad types.
		Appodeal.initialize("YOUR_APPODEAL_APP_KEY", Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO | Appodeal.BANNER);
		Appodeal.show(Appodeal.BANNER_BOTTOM);
		Appodeal.setRewardedVideoCallbacks(this);
	}


	void Update ()
	{

	}

	/// <summary>
	/// Shows an interstitial, then loads scene 1.
	/// </summary>
	public void PlayF()
	{
		Appodeal.show(Appodeal.INTERSTITIAL);
		SceneManager.LoadScene (1);
	}

    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
    }

    public void onRewardedVideoClosed()
    {
    }
}
