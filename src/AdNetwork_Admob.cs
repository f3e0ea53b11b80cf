using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

/// <summary>
/// Static wrapper around AdMob: one top banner, two interstitials (SS and GP) and the shared
/// rewarded video. Every public call assumes AdsManager.loadNetworks has already created the ad
/// objects; before that, the fields are null and the calls throw.
/// </summary>
public class AdNetwork_Admob : MonoBehaviour 
{
    public static BannerView bannerView;
    public static InterstitialAd interstitial;
    public static InterstitialAd interstitialGP;
    private static RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Raised once per completed rewarded video, always with an empty string. Subscribers grant the
    /// reward here. The reward type and amount are only logged.
    /// </summary>
    public static event Action<string> rewardedVideoEnvent;

    public static void admobLoadBanner() 
    {
        RequestBanner();
    }

    public static void admobShowBanner() 
    {
        print("FenvoLio Banner is Showing...");
        // Throws if no banner has been requested yet. After admobDestroyBanner the old view is
        // still referenced, so call admobLoadBanner before showing again.
        bannerView.Show();
    }

    public static void admobHideBanner() 
    {
        print("FenvoLio Banner is Hiding...");
        bannerView.Hide();
    }

    public static void admobDestroyBanner() 
    {
        print("FenvoLio Banner is Destroying...");
        // Only destroys the view; the field keeps the dead reference until RequestBanner replaces
        // it.
        bannerView.Destroy();
    }

    public static void admobInitializationInterstitial() 
    {
        RequestInterstitial();
    }

    public static void admobLoadInterstitial() 
    {
        // Needs admobInitializationInterstitial first. Each call sends a fresh request, so calling
        // it while a load is in flight starts another one.
        interstitial.LoadAd(createAdRequest());
        print("FenvoLio Interstitial is loading...");
    }

    public static void admobShowInterstitial() 
    {
        // Logs "Showing" even when no ad was ready and a load was started instead.
        ShowInterstitial();
        print("FenvoLio Interstitial is Showing...");
    }

    public static void admobInitializationInterstitialGP() 
    {
        RequestInterstitialGP();
    }

    public static void admobLoadInterstitialGP() 
    {
        interstitialGP.LoadAd(createAdRequest());
        print("FenvoLio InterstitialGP is loading...");
    }

    public static void admobShowInterstitialGP() 
    {
        ShowInterstitialGP();
        print("FenvoLio InterstitialGP is Showing...");
    }

    public static void admobInitializationRewardedVideo() 
    {
        // Only attaches handlers to the shared instance, once; no ad is loaded until
        // admobLoadRewardedVideo is called.
        RequestRewardBasedVideo();
    }

    public static void admobLoadRewardedVideo() 
    {
        LoadRewardBasedVideo();
        print("FenvoLio RewardedBasedVideo is loading...");
    }

    public static void admobShowRewardedVideo() 
    {
        ShowRewardBasedVideo();
        print("FenvoLio RewardedBasedVideo is showing...");
    }

    // ************************** Functions ********************************* 
    private static void RequestBanner() 
    {
        // Each call builds a new BannerView; a repeat call destroys the previous one first.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        string adUnitId = AdsNetworkIDs.ADMOB_BANNER_ID;

        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;

        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;

        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;

        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;

        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }

    // ********** Interstitial **********
    private static void RequestInterstitial() 
    {
        // Creating the ad does not load it. The first load happens only through
        // admobLoadInterstitial or a failed show attempt.
        string adUnitId = AdsNetworkIDs.ADMOB_INTERSTITIAL_SS_ID;
        // Initialize the InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
    }

    private static void RequestInterstitialGP() 
    {
        string adUnitId = AdsNetworkIDs.ADMOB_INTERSTITIAL_GPE_ID;
        // Initialize the InterstitialAd.
        interstitialGP = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        interstitialGP.OnAdLoaded += HandleInterstitialLoadedGP;
        // Called when an ad request failed to load.
        interstitialGP.OnAdFailedToLoad += HandleInterstitialFailedToLoadGP;
        // Called when an ad is shown.
        interstitialGP.OnAdOpening += HandleInterstitialOpenedGP;
        // Called when the ad is closed.
        interstitialGP.OnAdClosed += HandleInterstitialClosedGP;
        // Called when the ad click caused the user to leave the application.
        interstitialGP.OnAdLeavingApplication += HandleInterstitialLeftApplicationGP;
    }

    /// <summary>
    /// Plain request with no targeting or test devices, shared by every ad type.
    /// </summary>
    private static AdRequest createAdRequest() 
    {
        return new AdRequest.Builder()
            .Build();
    }

    /// <summary>
    /// Safe to poll only after admobInitializationInterstitial; covers the SS interstitial, not GP.
    /// </summary>
    public static Boolean isInterstitialLoaded() 
    {
        if (interstitial.IsLoaded()) 
        {
            return true;
        }
        return false;
    }

    private static void ShowInterstitial() 
    {
        // When nothing is loaded, the show request is dropped and a load starts in its place. The
        // caller has to ask again later; the ad is not shown automatically once it arrives.
        if (interstitial.IsLoaded()) 
        {
            interstitial.Show();
        }
        else 
        {
            print("FenvoLio Interstitial is not ready yet.");
            admobLoadInterstitial();
        }
    }

    private static void ShowInterstitialGP() 
    {
        // Same drop-and-reload rule as the SS interstitial.
        if (interstitialGP.IsLoaded()) 
        {
            interstitialGP.Show();
        }
        else 
        {
            print("FenvoLio InterstitialGP is not ready yet.");
            admobLoadInterstitialGP();
        }
    }

    // ********** Reward Based Video **********
    private static void RequestRewardBasedVideo() 
    {
        // The shared instance keeps its handlers, so a repeat call attaches none again.
        if (rewardBasedVideo != null)
        {
            return;
        }
        // Get singleton reward based video ad reference.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    private static void LoadRewardBasedVideo() 
    {
        string adUnitId = AdsNetworkIDs.ADMOB_REWARDEDVIDEO_ID;
        // The rewarded video takes its ad unit at load time, not at creation like the
        // interstitials.
        rewardBasedVideo.LoadAd(createAdRequest(), adUnitId);
    }

    private static void ShowRewardBasedVideo() 
    {
        // If the ad is not ready, a load starts and this show request is dropped.
        if (rewardBasedVideo.IsLoaded()) 
        {
            print("I am in the Show.");
            rewardBasedVideo.Show();
        } 
        else 
        {
            admobLoadRewardedVideo();
            print("Reward based video ad is not ready yet");
        }
    }

    // _____________ EventHandler ___________
    #region Banner callback handlers
    public static void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio Banner HandleAdLoaded event received.");
    }

    public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("FenvoLio Banner HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public static void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio Banner HandleAdOpened event received");
    }

    /// <summary>
    /// Not subscribed to any event, so it never runs.
    /// </summary>
    public static void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio Banner HandleAdClosing event received");
    }

    public static void HandleAdClosed(object sender, EventArgs args)
    {
        // Rebuilds the whole banner after the user returns from a click. The banner is recreated
        // at the top and the old view is destroyed.
        admobLoadBanner();
        MonoBehaviour.print("FenvoLio Banner HandleAdClosed event received");
    }

    public static void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio Banner HandleAdLeftApplication event received");
    }
    #endregion

    // <<<<<<<<<<<<<<<<< Interstitial >>>>>>>>>>>>>>>
    #region InterstitialAd callback handlers

    public static void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleInterstitialLoaded event received.");
    }

    public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "FenvoLio HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public static void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleInterstitialOpened event received");
    }

    /// <summary>
    /// Not subscribed to any event, so it never runs.
    /// </summary>
    public static void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleInterstitialClosing event received");
    }

    public static void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Loads the next ad as soon as this one closes, so a later show can succeed without an
        // explicit load.
        admobLoadInterstitial();
        MonoBehaviour.print("FenvoLio FenvoLio HandleInterstitialClosed event received");
    }

    public static void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleInterstitialLeftApplication event received");
    }

    public static void HandleInterstitialLoadedGP(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleInterstitialLoadedGP event received.");
    }

    public static void HandleInterstitialFailedToLoadGP(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "FenvoLio HandleInterstitialFailedToLoadGP event received with message: " + args.Message);
    }

    public static void HandleInterstitialOpenedGP(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleInterstitialOpenedGP event received");
    }

    /// <summary>
    /// Not subscribed to any event, so it never runs.
    /// </summary>
    public static void HandleInterstitialClosingGP(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleInterstitialClosingGP event received");
    }

    public static void HandleInterstitialClosedGP(object sender, EventArgs args)
    {
        // Loads the next GP ad as soon as this one closes.
        admobLoadInterstitialGP();
        MonoBehaviour.print("FenvoLio FenvoLio HandleInterstitialClosedGP event received");
    }

    public static void HandleInterstitialLeftApplicationGP(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleInterstitialLeftApplicationGP event received");
    }
    #endregion

    // <<<<<<<<<<<<<<<<< Reward Based Video >>>>>>>>>>>>>>>
    #region RewardBasedVideo callback handlers
    public static void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleRewardBasedVideoLoaded event received");
    }

    public static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "FenvoLio HandleRewardBasedVideoFailedToLoad event received with message: "+ args.Message);
    }

    public static void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleRewardBasedVideoOpened event received");
    }

    public static void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleRewardBasedVideoStarted event received");
    }

    public static void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Loads the next video on close. This happens whether or not a reward was granted.
        admobLoadRewardedVideo();
        MonoBehaviour.print("FenvoLio HandleRewardBasedVideoClosed event received");
    }

    public static void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;

        // The null check avoids throwing when no listener is attached; in that case the reward is
        // lost.
        if(rewardedVideoEnvent!=null)
        {
            rewardedVideoEnvent(string.Empty);
        }

        MonoBehaviour.print(
            "FenvoLio HandleRewardBasedVideoRewarded event received for "
            + amount.ToString() + " " + type);
    }

    public static void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("FenvoLio HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion
}
