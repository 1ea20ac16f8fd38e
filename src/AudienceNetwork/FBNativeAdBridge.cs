/*
 * Native ad callback delegates; the internal variants add an integer unique id ahead of the
 * optional error string.
 */
namespace AudienceNetwork {
    public delegate void FBNativeAdBridgeErrorCallback(string error);
    public delegate void FBNativeAdBridgeCallback();
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
}
