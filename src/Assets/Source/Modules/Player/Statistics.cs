/*
 * Tracks one car's armor and the damage it has dealt. Awake fixes the max armor from the root's
 * tag: the player's comes from its car's armor upgrade in the cars asset, and an AI car's comes
 * from the current level. Particle hits lower the armor and credit the Statistics on the shooter's
 * root. At zero armor a hit spawns the explosion, starts the smoke and disables the car through
 * IControlable. For the player, Update pushes armor and score to the HUD every frame.
 */
namespace Assets.Source.Modules.Player
{
    using Assets.Source.Core;
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.Car;
    using Assets.Source.Modules.RewardsSystem;
    using Assets.Source.Modules.Weapons.BulletTypes;
    using UnityEngine;

    /// <summary>
    /// A car's armor and attack score. The player's max armor grows with its car's armor upgrade
    /// level; an AI car's is the current level's. Bullets lower the armor and credit their damage
    /// to the shooter's attack score; at zero armor the car explodes and is disabled.
    /// </summary>
    public class Statistics : MonoBehaviour, IDamagable, IPlayerData, ICountable
    {
        /// <summary>
        /// Player max armor is baseArmor plus armorPerUpgrade per upgrade level: with the defaults
        /// and level 3 that is 100 + 3 * 10 = 130.
        /// </summary>
        [Header("ARMOR")]
        public int baseArmor = 100;
        public int armorPerUpgrade = 10;

        [Header("DESTRUCTION")]
        public GameObject explosionPrefab;
        public ParticleSystem smokeSource;

        private int armor;
        private int maxArmor;
        private int attackScore;
        private bool isPlayer;

        //-------------------------------------------------------------------------------------------
        public void Awake()
        {
            // Done in Awake so maxArmor and armor are set before any Start reads them.
            isPlayer = transform.root.tag == "Player";
            maxArmor = isPlayer ? getPlayerMaxArmor() : getAiMaxArmor();
            armor = maxArmor;
        }

        public void Start()
        {
            if(isPlayer)
            {
                PersistentDataAssets persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
                HUDManager.instance.setPlayerName(persistentData.getPlayerName());
            }
        }

        public void Update()
        {
            if(isPlayer)
            {
                HUDManager.instance.setPlayerArmor(armor, maxArmor);
                HUDManager.instance.setScore(attackScore);
            }
        }

        //-------------------------------------------------------------------------------------------
        private int getPlayerMaxArmor()
        {
            CarsDataAssets carsData = Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets;
            // The player's car must carry a CarController, whose carData names the car to look up.
            CarData.CAR car = GetComponent<CarController>().carData.car;
            int armorUpgrade = 0;
            // The loop does not stop at a match, so the last matching entry wins. With no match
            // the level stays 0 and max armor is just baseArmor.
            for(int i = 0; i < carsData.carDataUpgrades.Count; i++)
            {
                if((int)carsData.carDataUpgrades[i].car == (int)car)
                {
                    armorUpgrade = carsData.carDataUpgrades[i].getCarArmorUpgrade();
                }
            }
            return baseArmor + armorUpgrade * armorPerUpgrade;
        }

        private int getAiMaxArmor()
        {
            LevelsDataAsset levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;
            return levelsData.getCurrentAiMaxArmor();
        }

        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// The engine calls it with the particle system's object when its particles hit this car;
        /// colliding bullets call it themselves. Hits by the car's own bullets and hits on a wreck
        /// count for nothing.
        /// </summary>
        public void OnParticleCollision(GameObject _bullet)
        {
            Bullet bullet = _bullet.GetComponent<Bullet>();
            // Armor at or below zero means the car is already a wreck, so destruction runs only
            // once. A bullet whose owner is this car's own root is ignored.
            if(armor <= 0 || bullet.owner == transform.root)
            {
                return;
            }

            // Armor is clamped at zero, but the shooter is credited the full damage: armor 15 hit
            // for 40 drops to 0 and adds 40 to the score.
            setArmor(Mathf.Max(armor - bullet.getDamage(), 0));
            // Without an owner the damage still lands but nobody is credited. The owner's root
            // must carry a Statistics.
            if(bullet.owner)
            {
                bullet.owner.GetComponent<Statistics>().addAttackScore(bullet.getDamage());
            }

            if(armor == 0)
            {
                explode(explosionPrefab);
                smoke(smokeSource);
                // Either car controller fits here, and disableCar zeroes its speed and stops its
                // physics steps.
                IControlable car = GetComponent(typeof(IControlable)) as IControlable;
                car.disableCar();
            }
        }

        public void explode(GameObject _explosion)
        {
            AudioManager.instance.spawnExplosionSoundRace();
            if(_explosion)
            {
                Instantiate(_explosion, transform.position, transform.rotation);
            }
        }

        public void smoke(ParticleSystem _smokeSource)
        {
            if(_smokeSource)
            {
                _smokeSource.Play();
            }
        }

        //-------------------------------------------------------------------------------------------
        public int getArmor()
        {
            return armor;
        }

        /// <summary>
        /// Sets the value as given, with no clamp and no destruction; only OnParticleCollision
        /// explodes the car.
        /// </summary>
        public void setArmor(int _amount)
        {
            armor = _amount;
        }

        public int getMaxArmor()
        {
            return maxArmor;
        }

        public void addAttackScore(int _amount)
        {
            attackScore += _amount;
        }

        public int getCurrentAttackScore()
        {
            return attackScore;
        }
    }
}
