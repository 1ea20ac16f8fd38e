// Part of the stand-in for the engine (see shared/ENGINE.md): audio parts that hold values; nothing is heard.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_Loop;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool m_Playing;
        private double m_StartedAt;

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        // Plays until its clip's length has passed (audio time is not scaled), or for ever when looping.
        public bool isPlaying
        {
            get { return m_Playing && m_Clip && (m_Loop || Engine.s_UnscaledTime < m_StartedAt + m_Clip.length); }
        }

        public void Play() { if (!m_Clip) return; m_Playing = true; m_StartedAt = Engine.s_UnscaledTime; }
        public void Stop() { m_Playing = false; }
        /// <summary>
        /// Nothing plays and isPlaying does not change here, unlike Unity, which plays the clip
        /// once over any current sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        private void OnEnable() { if (m_PlayOnAwake) Play(); }
        private void OnDisable() { m_Playing = false; }
    }

    public sealed class AudioListener : Behaviour
    {
        private static float s_Volume = 1f;
        public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }
        internal static void ResetStatics() { s_Volume = 1f; }
    }
}
