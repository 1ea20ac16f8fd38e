namespace Assets.Source.Base
{
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.Car;
    using UnityEngine;

    /// <summary>
    /// What every weapon shares: its type, the specs synced from WeaponsAssets, the projectile and
    /// spawn point, who controls it and its shot sound.
    /// </summary>
    public class BaseWeapon : MonoBehaviour
    {
        /// <summary>
        /// Same order as WeaponsSpecs.WEAPON: the two are compared as ints.
        /// </summary>
        public enum WEAPON
        {
            GATTLING_GUN,
            FLAK_GUN,
            LASER_GUN,
            ROCKET_LAUNCHER,

            CALTROP_DEPLOY,
            MINE_DEPLOY,
            MISSLE_BARRAGE,
            OIL_BARREL
        }

        [Header("WEAPON")]
        public WEAPON weaponType;
        public int ammo;
        public int upgrade;
        public bool isAvailable;
        public ParticleSystem projectile;
        public Transform bulletSpawnPoint;
        [HideInInspector]
        public bool isAiFiring;

        [Header("DEFAULTS")]
        [SerializeField]
        private int defaultUpgrade = 1;
        [SerializeField]
        private bool isUnlocked;

        private bool isHumanControlled;
        private AudioSource audioSource;

        public int getDefaultUpgrade()
        {
            return defaultUpgrade;
        }

        public bool getIsUnlocked()
        {
            return isUnlocked;
        }

        /// <summary>
        /// Human when the car at the root is tagged "Player"; call it once the weapon is mounted.
        /// </summary>
        public void determineControlSource(Transform _transform)
        {
            isHumanControlled = _transform.root.tag == "Player";
        }

        public bool getHumanControlled()
        {
            return isHumanControlled;
        }

        /// <summary>
        /// A weapon may shoot while the car it sits on may drive.
        /// </summary>
        public bool getIsAllowedToShoot()
        {
            IControlable car = transform.root.GetComponent(typeof(IControlable)) as IControlable;
            return car.isControlable;
        }

        /// <summary>
        /// Puts the shot clip of this weapon's type on an AudioSource of its own.
        /// </summary>
        public void initAudio()
        {
            AudioDataAsset audioData = Resources.Load("DataObjects/AudioDataAsset") as AudioDataAsset;
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            switch(weaponType)
            {
                case WEAPON.GATTLING_GUN:
                    audioSource.clip = audioData.gunShotClip;
                    break;
                case WEAPON.FLAK_GUN:
                    audioSource.clip = audioData.canonShotClip;
                    break;
                case WEAPON.LASER_GUN:
                    audioSource.clip = audioData.laserShotClip;
                    break;
                case WEAPON.ROCKET_LAUNCHER:
                    audioSource.clip = audioData.rocketShotClip;
                    break;
            }
        }

        public void playOneShotSound(bool _play)
        {
            if(_play)
            {
                audioSource.PlayOneShot(audioSource.clip);
            }
        }
    }
}
