/*
 * Interstitial ad callback delegates in two forms: public ones carry nothing or an error string,
 * while internal ones also carry an integer unique id.
 */
namespace AudienceNetwork {
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    public delegate void FBInterstitialAdBridgeCallback();
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
}
