// A plain stand-in for the ad and in-app service: it says on the console what it was asked to show.
// No ad, store page or web page is reached.
using UnityEngine;

public class AdsInAppManager : MonoBehaviour
{
    public void showBannerAd()
    {
        Debug.Log("Ads: banner ad asked for");
    }

    public void ShowIntersitialAds()
    {
        Debug.Log("Ads: interstitial ad asked for");
    }

    public void showMoreApps()
    {
        Debug.Log("Ads: more apps page asked for");
    }

    public void showRateUs()
    {
        Debug.Log("Ads: rate us page asked for");
    }

    public void PrivacyPolicyButtonPressed()
    {
        Debug.Log("Ads: privacy policy page asked for");
    }
}
