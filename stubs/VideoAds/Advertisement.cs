// Stand-in for the video-ad service: there is no network and no video; each video is reported
// watched to the end.
using System;

namespace VideoAds
{
    public static class Advertisement
    {
        public static void Show(Action<ShowResult> _resultCallback)
        {
            _resultCallback(ShowResult.Finished);
        }
    }
}
