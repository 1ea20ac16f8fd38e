/*
 * Ad view callback delegates; the public ones take nothing or an error string, and the internal
 * ones prepend an integer unique id.
 */
namespace AudienceNetwork {
    public delegate void FBAdViewBridgeErrorCallback(string error);
    public delegate void FBAdViewBridgeCallback();
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}
