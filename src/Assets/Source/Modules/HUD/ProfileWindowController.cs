/*
 * Keeps the profile window's coin count, progress bar and lock icons in step with stored data.
 * Awake loads the levels, persistent, weapons and cars assets from Resources. Update then
 * refreshes all three displays every 60 frames by polling those assets. Each lock icon is shown
 * while its weapon or car is locked and hidden once it is unlocked.
 */
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.Modules.HUD
{
    /// <summary>
    /// this script controls the behavior of the profile window:
    /// it holds the text element of available currency count => coins
    /// the percentage of completion level
    /// </summary>
    public class ProfileWindowController : MonoBehaviour
    {
        public Text coinsText, progressText;
        public Image progressFillImage;
        /// <summary>
        /// Fixed order: index 0 flak gun, 1 laser gun, 2 rocket launcher, 3 missile barrage. Each
        /// index is written only when its weapon appears in the weapons data.
        /// </summary>
        public Image[] weaponLockImages;
        /// <summary>
        /// Index 0 van, 1 pickup, 2 racer, used the same way as weaponLockImages.
        /// </summary>
        public Image[] carsLockImages;
        /// <summary>
        /// These public asset fields are overwritten in Awake with the Resources copies, so
        /// inspector assignments are replaced.
        /// </summary>
        public LevelsDataAsset levelsAsset;
        public PersistentDataAssets persistentData;
        public WeaponsAssets weaponsData;
        public CarsDataAssets carsData;
        /// <summary>
        /// Frames left until the next refresh. It starts at 0, so the first Update drops it to -1
        /// and refreshes at once.
        /// </summary>
        short counter = 0;

        public void Awake()
        {
            InitAssets();
            Init();
        }

        public void Update()
        {
            // Example: after a refresh sets 60, the count goes from 59 down to 0, and the refresh
            // runs again on the 60th frame, roughly once a second at 60 frames per second.
            counter--;
            if (counter <= 0)
            {
                UpdateCoinsUI();
                UpdateProgressUI();
                UpdateLocksUI();
                counter = 60;
            }
        }

        private void InitAssets()
        {
            levelsAsset = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            weaponsData = Resources.Load("DataObjects/WeaponsAssetsData") as WeaponsAssets;
            carsData = Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets;
        }

        private void Init()
        {
            // Only logs when the text fields are missing; the refresh in Update still uses them.
            if (coinsText == null || progressText == null)
            {
                Debug.Log("Not all the elements assigned in the inspector");
                return;
            }
        }

        /// <summary>
        /// Scans every spec and sets the icon for each matching weapon type. Weapon types without a
        /// listed index are skipped, and if a type appears more than once, the last entry decides
        /// its icon.
        /// </summary>
        private void UpdateLocksUI()
        {
            for (int i = 0; i < weaponsData.weaponsSpecs.Count; i++)
            {
                if (weaponsData.weaponsSpecs[i].weaponType ==
                    WeaponsSpecs.WEAPON.FLAK_GUN)
                {
                    if (weaponsData.weaponsSpecs[i].getIsUnlocked())
                    {
                        weaponLockImages[0].gameObject.SetActive(false);
                    }
                    else
                    {
                        weaponLockImages[0].gameObject.SetActive(true);
                    }
                }

                if (weaponsData.weaponsSpecs[i].weaponType ==
                    WeaponsSpecs.WEAPON.LASER_GUN)
                {
                    if (weaponsData.weaponsSpecs[i].getIsUnlocked())
                    {
                        weaponLockImages[1].gameObject.SetActive(false);
                    }
                    else
                    {
                        weaponLockImages[1].gameObject.SetActive(true);
                    }
                }

                if (weaponsData.weaponsSpecs[i].weaponType ==
                    WeaponsSpecs.WEAPON.ROCKET_LAUNCHER)
                {
                    if (weaponsData.weaponsSpecs[i].getIsUnlocked())
                    {
                        weaponLockImages[2].gameObject.SetActive(false);
                    }
                    else
                    {
                        weaponLockImages[2].gameObject.SetActive(true);
                    }
                }

                if (weaponsData.weaponsSpecs[i].weaponType ==
                    WeaponsSpecs.WEAPON.MISSLE_BARRAGE)
                {
                    if (weaponsData.weaponsSpecs[i].getIsUnlocked())
                    {
                        weaponLockImages[3].gameObject.SetActive(false);
                    }
                    else
                    {
                        weaponLockImages[3].gameObject.SetActive(true);
                    }
}

        }

            

            // Cars follow the same rule; unlisted cars have no icon.
            for (int i = 0; i < carsData.carDataUpgrades.Count; i++)
            {
                if (carsData.carDataUpgrades[i].car == CarsDataUpgrades.CAR.VAN)
                {
                    if (carsData.carDataUpgrades[i].getIsUnlocked())
                    {
                        carsLockImages[0].gameObject.SetActive(false);
                    }
                    else
                    {
                        carsLockImages[0].gameObject.SetActive(true);
                    }
                }

                if (carsData.carDataUpgrades[i].car == CarsDataUpgrades.CAR.PICKUP)
                {
                    if (carsData.carDataUpgrades[i].getIsUnlocked())
                    {
                        carsLockImages[1].gameObject.SetActive(false);
                    }
                    else
                    {
                        carsLockImages[1].gameObject.SetActive(true);
                    }
                }

                if (carsData.carDataUpgrades[i].car == CarsDataUpgrades.CAR.RACER)
                {
                    if (carsData.carDataUpgrades[i].getIsUnlocked())
                    {
                        carsLockImages[2].gameObject.SetActive(false);
                    }
                    else
                    {
                        carsLockImages[2].gameObject.SetActive(true);
                    }
                }
            }
        }

        private void UpdateCoinsUI()
        {
            var amount = persistentData.getCoinsAmount();

            // Formats the raw coin amount with no group separators.
            var text = string.Format("{0}", amount);

            coinsText.text = text;
        }

        private void UpdateProgressUI()
        {
            // Treated as a percentage: 45 becomes a fillAmount of 0.45, and Image clamps the fill
            // to the range 0 to 1.
            var progressValue = levelsAsset.claculateNiceProgress();

            // The label is the fixed word, not the number; the bar alone shows the value.
            var text = string.Format("Progress");

            progressText.text = text;
            progressFillImage.fillAmount = progressValue/100f;
        }
    }
}
