/*
 * Forwards each ad call to the static methods of AdNetwork_Admob and keeps no state of its own.
 * loadNetworks must run before the interstitial, GP interstitial and rewarded-video calls, since
 * those use instances it creates or fetches; until then those fields are null.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour {
  
    public static void loadNetworks() 
    {
        Debug.Log ("i am there");
        // Builds a new smart banner at the top of the screen and starts loading it; a repeat call
        // destroys the previous view first.
        AdNetwork_Admob.admobLoadBanner();
        AdNetwork_Admob.admobInitializationInterstitial();
        AdNetwork_Admob.admobInitializationInterstitialGP();
        AdNetwork_Admob.admobInitializationRewardedVideo();
    }

    //ADMOB
    public static void loadAdmobBanner() 
    {
        AdNetwork_Admob.admobLoadBanner();
    }

    public static void showAdmobBanner() 
    {
        AdNetwork_Admob.admobShowBanner();
    }

    public static void hideAdmobBanner() 
    {
        AdNetwork_Admob.admobHideBanner();
    }

    public static void DestroyAdmobBanner()
    {
        AdNetwork_Admob.admobDestroyBanner();
    }

    public static void loadAdmobIntrestitial() 
    {
        AdNetwork_Admob.admobLoadInterstitial();
    }

    public static void loadAdmobIntrestitialGP()
    {
        AdNetwork_Admob.admobLoadInterstitialGP();
    }

    public static void showAdmobIntrestitial()
    {
        // Shows the ad only if it has already loaded; otherwise this starts a new load, so an
        // early call displays nothing.
        AdNetwork_Admob.admobShowInterstitial();
    }

    public static void showAdmobIntrestitialGP() 
    {
        AdNetwork_Admob.admobShowInterstitialGP();
    }

    public static bool isAdmobInterstitialLoaded() 
    {
        return AdNetwork_Admob.isInterstitialLoaded();
    }

    public static void loadAdmobRewardedVideo() 
    {
        AdNetwork_Admob.admobLoadRewardedVideo();
    }

    public static void showAdmobRewardedVideo() 
    {
        AdNetwork_Admob.admobShowRewardedVideo();
    }

}
