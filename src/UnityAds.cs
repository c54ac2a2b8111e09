/*
 * Wraps Unity Ads. Start initializes the SDK with the id held in UnityAndroidRewardAd and stores
 * the instance. ShowIntAds plays the default placement, and ShowRewardAds stores the power-up and
 * plays "rewardedVideo" with a callback. HandleRewardResult grants the stored power-up through
 * GameController and logs an analytics event only when the video finished.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {
    static UnityAds instance;

    public string UnityAndroidRewardAd = "Unity Android Reward Ad";
    public string UnityIOSRewardAd = "Unity IOS Reward Ad";


    PowerUps powerUp;
    GameController gameController; 
    /// <summary>
    /// Stops a second grant for the same stored reward.
    /// </summary>
    bool rewardGiven;
	// Use this for initialization
	void Start () {
        instance = this;
        gameController = FindObjectOfType<GameController>();

        if (!Advertisement.isInitialized)
        {
            string gameId = UnityAndroidRewardAd;
            Advertisement.Initialize(gameId);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public static void ShowIntAds()
    {
        if (instance!=null && Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    public static void ShowRewardAds(PowerUps _powerUp)
    {
       
        if(instance != null)
        {
            // Stored before the ad is shown, because the static callback reads it back from the
            // instance.
            instance.powerUp = _powerUp;
            if (Advertisement.IsReady("rewardedVideo"))
             {
                var options = new ShowOptions { resultCallback = HandleRewardResult };
                 Advertisement.Show("rewardedVideo", options);
                instance.rewardGiven = false;
            }
        }

    }

    static void HandleRewardResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Only a Finished result rewards; Skipped gives nothing and Failed logs an error.
                if (instance.rewardGiven==false)
                {
                    instance.gameController.giveReward(instance.powerUp);
                    instance.rewardGiven = true;

                    UnityAnalytics.RewardVideoEvent(instance.powerUp, MasterAdsController.AdSources.UnityAds);
                }
                break;
            case ShowResult.Skipped:
                
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown");
                break;
        }
    }

    public static bool isIntAdAvailable 
    {
        get
        {
            return Advertisement.IsReady();
        }
    }
    public static bool isRewardAdAvailable
    {
        get
        {
            return Advertisement.IsReady("rewardedVideo");
        }
    }
}
