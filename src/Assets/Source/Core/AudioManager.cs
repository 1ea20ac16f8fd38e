/*
 * Keeps one AudioManager reachable through a static field, loads AudioDataAsset on Awake and
 * applies the kept volume there. Sounds are spawned as prefab copies, each destroyed after its
 * clip's length. The volume level moves in steps of 0.1 and is clamped before it is saved and
 * applied.
 */
namespace Assets.Source.Core
{
    using Assets.Source.Modules.AssetsHandling;
    using UnityEngine;

    /// <summary>
    /// Spawns the sound objects of AudioDataAsset, plays the menu music and keeps the player's
    /// volume level (0..1) in PlayerPrefs, applied through the AudioListener.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the last AudioManager to wake replaces any earlier one.
        /// </summary>
        public static AudioManager instance;

        private const string VOLUME_LEVEL_KEY = "volumeLevel";
        private const float VOLUME_STEP = 0.1f;

        private AudioDataAsset audioData;

        public void Awake()
        {
            instance = this;
            audioData = Resources.Load("DataObjects/AudioDataAsset") as AudioDataAsset;
            AudioListener.volume = getVolumeLevel();
        }

        public void Start()
        {
            // Music starts only in the scene named menu.
            if (Application.loadedLevelName == "menu")
            {
                playMenuMusic();
            }
        }

        private void playMenuMusic()
        {
            // Each call adds a new AudioSource to this object; Start runs once per component.
            AudioSource musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.clip = audioData.getRandomMusicClip();
            musicSource.loop = true;
            musicSource.Play();
        }

        /*******************************************************************************/
        // SOUNDS
        /*******************************************************************************/
        public void spawnCountdownSoundRace()
        {
            spawnSound(audioData.raceCountDownObject);
        }

        public void spawnExplosionSoundRace()
        {
            spawnSound(audioData.raceExplosionObject);
        }

        public void spawnUpgradeSoundMenu()
        {
            spawnSound(audioData.menuPowerUpObject);
        }

        public void spawnClickSoundMenu()
        {
            spawnSound(audioData.menuButtonClickObject);
        }

        /// <summary>
        /// The spawned object is removed once its clip has played.
        /// </summary>
        private void spawnSound(GameObject _soundObject)
        {
            GameObject sound = Instantiate(_soundObject) as GameObject;
            // The prefab needs an AudioSource with a clip, since the clip's length sets the delay
            // before Destroy.
            Destroy(sound, sound.GetComponent<AudioSource>().clip.length);
        }

        /*******************************************************************************/
        // VOLUME
        /*******************************************************************************/
        public float getVolumeLevel()
        {
            // Gives 1.0 when nothing has been saved yet.
            return PlayerPrefs.GetFloat(VOLUME_LEVEL_KEY, 1.0f);
        }

        public void addVolume()
        {
            // Example: 0.95 + 0.1 = 1.05, clamped to 1 before saving.
            keepVolumeLevel(getVolumeLevel() + VOLUME_STEP);
        }

        public void removeVolume()
        {
            // Example: 0.05 - 0.1 = -0.05, clamped to 0.
            keepVolumeLevel(getVolumeLevel() - VOLUME_STEP);
        }

        private void keepVolumeLevel(float _level)
        {
            float level = Mathf.Clamp01(_level);
            PlayerPrefs.SetFloat(VOLUME_LEVEL_KEY, level);
            AudioListener.volume = level;
        }

        /// <summary>
        /// Applies the volume now without keeping it.
        /// </summary>
        public void setVolume(float _volume)
        {
            // Nothing is written to PlayerPrefs, so setVolumeForRace or the next Awake brings back
            // the kept level.
            AudioListener.volume = _volume;
        }

        /// <summary>
        /// Applies the kept volume level.
        /// </summary>
        public void setVolumeForRace()
        {
            AudioListener.volume = getVolumeLevel();
        }
    }
}
