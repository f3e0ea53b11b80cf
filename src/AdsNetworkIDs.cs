/*
 * Holds the ad unit identifiers that AdNetwork_Admob reads when it builds the banner and
 * interstitials and when it loads a rewarded video.
 */
using UnityEngine;

public class AdsNetworkIDs : MonoBehaviour
{
    // ADMOB
    public static string ADMOB_BANNER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
    public static string ADMOB_INTERSTITIAL_SS_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_SS_AD_UNIT_ID";
    public static string ADMOB_INTERSTITIAL_GPE_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_GPE_AD_UNIT_ID";
    public static string ADMOB_REWARDEDVIDEO_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDEDVIDEO_AD_UNIT_ID";
}
