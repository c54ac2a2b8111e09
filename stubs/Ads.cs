// Stand-in for the ad services, which are not rebuilt: Unity Ads (UnityEngine.Advertisements)
// and Google AdMob (GoogleMobileAds.Api). Nothing is shown; each show prints "ad: ..." and its
// results come on a later frame. An ad is ready once initialized or loaded while its network
// has fill; AdNetworks holds the fill of each and whether the viewer skips.
using System;
using UnityEngine;

public static class AdNetworks
{
    public static bool unityAdsFill = true;
    public static bool adMobFill = true;
    public static bool viewerSkips;
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId) { isInitialized = true; }

        public static bool IsReady() { return isInitialized && AdNetworks.unityAdsFill; }

        /// <summary>
        /// The placement id is ignored here, so all placements are ready or not together. Unity Ads
        /// checks readiness per placement.
        /// </summary>
        public static bool IsReady(string placementId) { return IsReady(); }

        public static void Show() { Show("video", null); }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = !IsReady() ? ShowResult.Failed : AdNetworks.viewerSkips ? ShowResult.Skipped : ShowResult.Finished;
            if (result != ShowResult.Failed) Console.WriteLine("ad: unity " + placementId);
            if (options != null && options.resultCallback != null) Engine.Later(() => options.resultCallback(result));
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The device id is dropped here. AdMob's builder adds it to the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static AdSize Banner { get { return new AdSize(); } }
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() => { if (AdNetworks.adMobFill && OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); });
        }

        public void Show() { Console.WriteLine("ad: admob banner shown"); }
        public void Hide() { Console.WriteLine("ad: admob banner hidden"); }
        public void Destroy() { Console.WriteLine("ad: admob banner destroyed"); }
    }

    public class InterstitialAd
    {
        bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { Engine.Later(() => loaded = !destroyed && AdNetworks.adMobFill); }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: admob interstitial");
            Engine.Later(() => { if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty); });
        }

        public void Destroy() { loaded = false; destroyed = true; }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Engine.Later(() =>
            {
                loaded = AdNetworks.adMobFill;
                if (loaded && OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
                if (!loaded && OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: admob rewarded video");
            Engine.Later(() =>
            {
                if (!AdNetworks.viewerSkips && OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "power-up", Amount = 1 });
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
    }
}
