/*
 * Loads and shows AdMob banner, interstitial and rewarded video ads for the game through one
 * component instance. Start stores that instance in a static field and makes the first requests
 * chosen by the show flags. The static methods then pass calls from elsewhere to that instance and
 * do nothing while none exists. Interstitials are rebuilt and reloaded each time one closes, and
 * the shared reward video is reloaded on close with the last built request. A granted reward goes
 * to the GameController found in Start, with the power-up stored by ShowRewardAds.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AdsController : MonoBehaviour
{
	public string AndroidBannerID = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
	public string AndroidInterstitialID = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";
	public string IOSBannerID = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
	public string IOSInterstitialID = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE";
	
	public string androidRewardAdID = "Android Reward ID";
	public string IOSRewardAdID = "IOS Reward ID";
	
	public bool showBanner = true;
	/// <summary>
	/// Decides whether a banner is shown or hidden as soon as it loads; a hidden banner can be
	/// brought up later through ShowBanAds.
	/// </summary>
	public bool showBannerFirst = true;
	public bool showInter = false;
	public bool showRewardBasedAd = true;
	
	public string AndroidDeviceID = "Device ID";
	
	/// <summary>
	/// Number of ShowIntAds calls per interstitial display: with 3, the first two calls only count
	/// and the third tries to show; with 0 or 1, every call tries to show.
	/// </summary>
	public int b4showFullAds = 0;
	public bool isTestAd = false;
	int counter = 0;
	
	BannerView bannerView;
	InterstitialAd interstitial;
	/// <summary>
	/// Holds the SDK's shared RewardBasedVideoAd instance, kept static so isRewardAdAvailable can
	/// read it without a component instance.
	/// </summary>
	public static RewardBasedVideoAd rewardBasedVideo;
	
	/// <summary>
	/// Last built request, reused by HandleRewardBasedVideoClosed to reload the video;
	/// RequestInterstitial and RequestRewardBasedVideo both overwrite it, so whichever ran last
	/// decides its test-device settings.
	/// </summary>
	AdRequest request;
	private bool isShowing = false;
	/// <summary>
	/// Static so the load and failure logging handlers are attached to the shared video only once
	/// across component instances.
	/// </summary>
	private static bool rewardBaseEventHandlersSet = false;
	private static AdsController instance = null;
	
	GameController gameController;
	private PowerUps powerUp;
	/// <summary>
	/// Keeps a single showing from granting more than one reward; cleared in ShowAdmobFullRewardAd
	/// just before Show.
	/// </summary>
	private bool rewardGiven;
	
	void Awake()
	{
	}
	
	void Start()
	{
		instance = this;

		if (showBanner)
		{
			RequestBanner();
		}
		
		if (showInter)
		{
			RequestInterstitial();
		}
		
		if (showRewardBasedAd)
		{
			RequestRewardBasedVideo();
		}
		
		gameController = FindObjectOfType<GameController>();

	}
	
	private void RequestBanner()
	{
		string adUnitId =  AndroidBannerID;
		
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.OnAdLoaded += HandleBannerLoaded;
		
		bannerView.LoadAd(request);
	}

	
	void HandleBannerLoaded(object sender, System.EventArgs e)
	{
		if(showBannerFirst)
		{
			bannerView.Show();
			// Marks the banner as showing so ShowBanAds skips it until HideAds clears the flag.
			instance.isShowing = true;
		}
		else
		{
			bannerView.Hide();
		}
	}
	
	private void RequestInterstitial()
	{
		string adUnitId =  AndroidInterstitialID;
		
		interstitial = new InterstitialAd(adUnitId);
		
		interstitial.OnAdClosed += HandleInterstitialClosed;
		
		request = new AdRequest.Builder().Build();
		
		interstitial.LoadAd(request);
	}

	void HandleInterstitialClosed(object sender, System.EventArgs e)
	{
		// The closed interstitial is destroyed and a fresh one is loaded, so the next ShowFullAds
		// can find one ready.
		interstitial.Destroy();
		RequestInterstitial();
	}
	
	private void RequestRewardBasedVideo()
	{
		string adUnitId = androidRewardAdID;
		
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		if (isTestAd)
		{
			request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice(AndroidDeviceID).Build();
		}
		else
		{
			request = new AdRequest.Builder().Build();
		}
		
		rewardBasedVideo.LoadAd(request, adUnitId);
		
		// Each handler is removed before it is added, so it stays attached once; the reward and
		// close handlers are only removed here, and are attached later when a video is shown.
		if (!rewardBaseEventHandlersSet)
		{
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
			
			rewardBasedVideo.OnAdLoaded -= OnRewardAdLoaded;
			rewardBasedVideo.OnAdFailedToLoad -= HandleOnFailedToLoad;
			
			rewardBasedVideo.OnAdLoaded += OnRewardAdLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleOnFailedToLoad;
			
			rewardBaseEventHandlersSet = true;
		}
		
		print ("RequestRewardBasedVideo");
	}
	
	void OnRewardAdLoaded(object sender, System.EventArgs e)
	{
		print ("Ad loaded");
	}
	
	void HandleOnFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		print ("Failed " + e.Message);
	}
	
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		if (!rewardGiven)
		{
			string type = args.Type;
			double amount = args.Amount;
			print("User rewarded with: " + amount.ToString() + " " + type);
			// Uses the power-up that ShowRewardAds recorded before the video was shown.
			gameController.giveReward(powerUp);
			rewardGiven = true;
			
			UnityAnalytics.RewardVideoEvent(powerUp, MasterAdsController.AdSources.GoogleAdMob);
		}
	}
	
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs e)
	{
		string adUnitId = androidRewardAdID;

		// Reloads the shared video as soon as it closes, so isRewardAdAvailable turns true again
		// once the load finishes.
		rewardBasedVideo.LoadAd(request, adUnitId);
	}

	void OnDestroy()
	{
		// The reward video object outlives this component, so its handlers are taken off it here.
		if (rewardBasedVideo != null)
		{
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		}
	}
	////////////////////////////////////////////////////////////////////////////////////////////////////////////
	#region STATICS
	////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public static bool isRewardAdAvailable
	{
		get {return rewardBasedVideo != null && rewardBasedVideo.IsLoaded();}	
	}
	
	#endregion
	////////////////////////////////////////////////////////////////////////////////////////////////////////////
	#region STATIC METHODS
	////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public static void ReqIntAds()
	{
		if (instance != null)
		{
			instance.RequestInterstitial();
		}
	}
	
	public static void ShowBanAds()
	{
		if (instance != null) 
		{
			if (!instance.isShowing)
			{
				instance.isShowing = true;
				instance.ShowBanner ();
			}
		}
	}
	
	public static void ShowIntAds()
	{
		if (instance != null)
		{
			instance.ShowFullAds();
		}
	}
	
	public static void ShowRewardAds(PowerUps _powerUp)
	{
		if (instance != null)
		{
			instance.powerUp = _powerUp;
			instance.ShowAdmobFullRewardAd();
		}
	}
	
	public static void HideAds()
	{
		if (instance != null)
		{
			instance.isShowing = false;
			instance.HideBanner();
		}
	}
	
	public static void DestroyAds()
	{
		if (instance != null)
		{
			instance.Destroy();		
		}
	}
	#endregion
	////////////////////////////////////////////////////////////////////////////////////////////////////////////
	#region PRIVATE METHODS
	////////////////////////////////////////////////////////////////////////////////////////////////////////////
	private void ShowFullAds()
	{
		counter ++;
		// The counter resets on reaching the threshold whether or not an interstitial was loaded
		// and shown.
		if (counter>= b4showFullAds)
		{
			counter = 0;
			if (showInter)
			{
				if (interstitial.IsLoaded()) 
				{
					interstitial.Show();
				}
			}
		}
	}
	
	private void ShowAdmobFullRewardAd()
	{
		if (rewardBasedVideo.IsLoaded())
		{	
			print("Showing ad.,..");
			rewardGiven = false;
			// Removing before adding keeps repeated showings from stacking duplicate reward or
			// close callbacks; OnDestroy removes the same pair.
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;

			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedVideo.Show();
		}
		else
		{
			print("ad not loaded");
		}
			
	}
	
	private void ShowBanner()
	{
		if (bannerView != null)
			bannerView.Show();
	}
	
	private void HideBanner()
	{
		if (bannerView != null)
			bannerView.Hide();
	}
	
	/// <summary>
	/// Releases the banner and interstitial only; the shared reward video stays loaded.
	/// </summary>
	private void Destroy()
	{
		if (bannerView != null)
		{
			bannerView.Destroy();
		}
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
	}
	#endregion
	////////////////////////////////////////////////////////////////////////////////////////////////////////////
}
