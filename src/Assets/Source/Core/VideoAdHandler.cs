namespace Assets.Source.Core
{
    using System;
    using UnityEngine;
    using VideoAds;

    /// <summary>
    /// Plays a rewarded video and grants the reward only when it was watched to the end.
    /// </summary>
    public class VideoAdHandler : MonoBehaviour
    {
        public static VideoAdHandler instance;

        public void Awake()
        {
            instance = this;
        }

        public void ShowAdvertisement(Action _callback)
        {
            Advertisement.Show(delegate (ShowResult _result)
            {
                if (_result == ShowResult.Finished)
                {
                    _callback();
                }
            });
        }
    }
}
