using AudienceNetwork;
using UnityEngine;

/// <summary>
/// Loads an interstitial ad from the ad network and shows it once it has loaded.
/// </summary>
public class AdsHandler
{
    public static readonly AdsHandler Instance = new AdsHandler();

    private const string PLACEMENT_ID = "interstitial";

    private InterstitialAd interstitialAd;

    public void LoadAd()
    {
        interstitialAd = new InterstitialAd(PLACEMENT_ID);
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            Debug.Log("Interstitial ad loaded.");
            interstitialAd.Show();
        };
        interstitialAd.LoadAd();
    }
}
