// Stand-in for the video-ad service: how a shown video ended.
namespace VideoAds
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
