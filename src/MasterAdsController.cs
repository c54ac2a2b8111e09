/*
 * Chooses between two ad back ends behind static calls. By default it uses Unity Ads when that
 * reports an ad ready and AdsController otherwise; a caller can also name a source. Every call
 * does nothing until Start has stored the instance.
 */
using UnityEngine;

public class MasterAdsController : MonoBehaviour {

    /// <summary>
    /// Set in Start and used only as a not-null check.
    /// </summary>
    static MasterAdsController instance;

    public enum AdSources { UnityAds, GoogleAdMob  }

    // Use this for initialization
    void Start () {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Interstitial: Unity Ads if it is ready, otherwise AdsController, which is called without
    /// checking readiness.
    /// </summary>
    public static void ShowIntAds()
    {
        if(instance != null)
        {
            if(UnityAds.isIntAdAvailable)
            {
                UnityAds.ShowIntAds();
            }
            else
            {
                AdsController.ShowIntAds();
            }
        }
    }

    public static void ShowIntAds(AdSources _adSources)
    {
        if( instance != null)
        {
            switch (_adSources)
            {
                case AdSources.UnityAds:
                    UnityAds.ShowIntAds();
                    break;
                case AdSources.GoogleAdMob:
                    AdsController.ShowIntAds();
                    break; 
            }
        }
    }

    /// <summary>
    /// Reward ads follow the same order; the power-up is passed through so whichever back end shows
    /// the ad can grant it.
    /// </summary>
    public static void ShowRewardAds(PowerUps _powerUp)
    {
        if (instance != null)
        {
            if(UnityAds.isRewardAdAvailable)
            {
                UnityAds.ShowRewardAds(_powerUp);
            }
            else
            {
                AdsController.ShowRewardAds(_powerUp);
            }
        }
    }
    public static void ShowRewardAds(PowerUps _powerUp, AdSources _adSources)
    {
        if (instance != null)
        {
            switch (_adSources)
            {
                case AdSources.UnityAds:
                    UnityAds.ShowRewardAds(_powerUp);
                    break;
                case AdSources.GoogleAdMob:
                    AdsController.ShowRewardAds(_powerUp);
                    break;
            }
        }
    }

    /// <summary>
    /// True when either back end has a reward ad ready.
    /// </summary>
    public static bool isRewardAdAvailable
    {
        get
        {
            return UnityAds.isRewardAdAvailable || AdsController.isRewardAdAvailable;
        }
    }


}
