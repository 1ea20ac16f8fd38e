// Stand-in for the Audience Network ad SDK's interstitial ad: there is no network; loading reports
// the ad loaded at once and showing it shows nothing.
namespace AudienceNetwork
{
    public class InterstitialAd
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;

        public InterstitialAd(string _placementId)
        {
        }

        public void LoadAd()
        {
            InterstitialAdDidLoad();
        }

        public bool Show()
        {
            return true;
        }
    }
}
