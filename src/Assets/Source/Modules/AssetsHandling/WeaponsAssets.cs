/*
 * Holds the game's weapon prefabs and a list of per-weapon specs (unlock flag and upgrade level)
 * in a ScriptableObject, and keeps that list in step with one binary file under the persistent
 * data path. initData calls loadData, which reads the file into weaponsSpecs; on any exception it
 * builds a fresh file from the prefabs' defaults and reads that back. Purchase events, hooked up
 * in OnEnable, unlock or upgrade the matching specs and then rewrite the whole file from
 * weaponsSpecs. Lookup helpers build new arrays from the prefab fields on each call and pick
 * weapons by GameObject name or at random.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.DataHandling;
using UnityEngine;

namespace Assets.Source.Modules.AssetsHandling {
    [System.Serializable]
    public class WeaponsAssets : ScriptableObject, IData, ISave {

        #region Props

        /// <summary>
        /// getOffensiveWeapons reads .gameObject from each of these four, so any of them left
        /// unassigned in the asset makes that call, and everything built on it, throw.
        /// </summary>
        [Header("Offensive")]
        public BaseWeapon gattlingGun;
        public BaseWeapon flakGun;
        public BaseWeapon laserGun;
        public BaseWeapon rocketLauncher;

        [Space(5f)]
        [Header("Defensive")]
        public BaseWeapon caltropDeploy;
        public BaseWeapon mineDeploy;
        public BaseWeapon missleBarrage;
        public BaseWeapon oilBarrel;

        /// <summary>
        /// The weapons chosen for play. They are not written to the save file, and the setters
        /// below only assign them.
        /// </summary>
        [Header("Current")]
        public BaseWeapon currenOffensiveWeapon;
        public BaseWeapon currentDefensiveWeapon;

        /// <summary>
        /// Persisted state, matched to weapons by weaponType rather than by position, except in
        /// storeStartinWeaponUpgradesInAsset. On save, a type with no entry here keeps whatever a
        /// new WeaponsDataContainer holds; on load, it is simply skipped.
        /// </summary>
        [Space(5f)]
        [SerializeField]
        [Header("Weapons settings")]
        public List<WeaponsSpecs> weaponsSpecs;

        #endregion

        #region Events

        /// <summary>
        /// Each subscription here has its removal in OnDisable. Without that pairing, reloading the
        /// asset would stack duplicate handlers, and one purchase would unlock or upgrade more than
        /// once.
        /// </summary>
        public void OnEnable () {
            EventManager.onPurchasedWeaponUpgradeEvent += updateWeaponSpecifications;
            EventManager.onPurchasedWeaponEvent += unlockWeapon;
        }

        public void OnDisable () {
            EventManager.onPurchasedWeaponUpgradeEvent -= updateWeaponSpecifications;
            EventManager.onPurchasedWeaponEvent -= unlockWeapon;
        }

        #endregion

        /// <summary>
        /// Entry point for loading. loadData also handles creating a new file.
        /// </summary>
        public void initData () {
            loadData ();
        }

        /// <summary>
        /// Finds the offensive prefab whose GameObject name equals _name exactly. It removes any
        /// WeaponRotateInMenu component and enables the BaseWeapon before returning it, and returns
        /// null when no name matches. Unity's Destroy runs at the end of the frame, not at once.
        /// The changes land on the referenced object itself, not on a copy.
        /// </summary>
        public BaseWeapon retrievedOffensiveWeaponByName (string _name) {
            // getOffensiveWeapons allocates a new array on every call, so here one is made for
            // each loop test and each element read.
            for (int i = 0; i < getOffensiveWeapons ().Length; i++) {
                GameObject _wp = getOffensiveWeapons()[i].gameObject;
                if (_wp.name == _name) {
                    if (_wp.GetComponent<Modules.Weapons.Components.WeaponRotateInMenu> ()) {
                        Destroy (_wp.GetComponent<Modules.Weapons.Components.WeaponRotateInMenu> ());
                    }
                    _wp.GetComponent<BaseWeapon> ().enabled = true;
                    return _wp.GetComponent<BaseWeapon> ();
                }
            }

            return null;
        }

        /// <summary>
        /// The order is fixed: index 0 gattling, 1 flak, 2 laser, 3 rocket.
        /// </summary>
        public GameObject[] getOffensiveWeapons () {
            GameObject[] offensiveWeapons = new GameObject[] {
                gattlingGun.gameObject,
                flakGun.gameObject,
                laserGun.gameObject,
                rocketLauncher.gameObject
            };
            return offensiveWeapons;
        }

        /// <summary>
        /// Random.Range with int arguments excludes the upper bound. With four offensive weapons,
        /// rand falls in 0..3, so every entry can be drawn.
        /// </summary>
        public BaseWeapon getRandomOffensiveWeapon () {
            byte length = (byte) getOffensiveWeapons ().Length;
            int rand = Random.Range (0, length);
            GameObject _wp = getOffensiveWeapons () [rand];
            BaseWeapon _w = _wp.GetComponent<BaseWeapon> ();
            return _w;
        }
        
        /// <summary>
        /// Same lookup and preparation as retrievedOffensiveWeaponByName, but over
        /// getDefensiveWeapons.
        /// </summary>
        public BaseWeapon retrievedDefensiveWeaponByName (string _name) {
            for (int i = 0; i < getDefensiveWeapons ().Length; i++) {
                GameObject _wp = getDefensiveWeapons()[i].gameObject;
                if (_wp.name == _name) {
                    if (_wp.GetComponent<Modules.Weapons.Components.WeaponRotateInMenu> ()) {
                        Destroy (_wp.GetComponent<Modules.Weapons.Components.WeaponRotateInMenu> ());
                    }
                    _wp.GetComponent<BaseWeapon> ().enabled = true;
                    return _wp.GetComponent<BaseWeapon> ();
                }
            }

            return null;
        }

        /// <summary>
        /// Only mineDeploy and missleBarrage are listed. Name lookups and random picks over
        /// defensive weapons therefore never return caltropDeploy or oilBarrel.
        /// </summary>
        public GameObject[] getDefensiveWeapons () {
            GameObject[] defensiveWeapons = new GameObject[] {
                mineDeploy.gameObject,
                missleBarrage.gameObject,
            };
            return defensiveWeapons;
        }

        /// <summary>
        /// With two entries, Random.Range(0, 2) yields 0 or 1, giving mine deploy or missile
        /// barrage with equal chance.
        /// </summary>
        public BaseWeapon getRandomDefensiveWeapon () {
            byte length = (byte) getDefensiveWeapons ().Length;
            int rand = Random.Range (0, length);
            GameObject _wp = getDefensiveWeapons () [rand];
            return _wp.GetComponent<BaseWeapon> ();
        }

        /// <summary>
        /// Gets a weapon array of all possible  offensive and defensive weapons available.
        /// </summary>
        /// <returns>The all weapons.</returns>
        public BaseWeapon[] getAllWeapons () {
            // The position of each weapon here matters. storeStartinWeaponUpgradesInAsset pairs
            // index i of this array with index i of weaponsSpecs.
            BaseWeapon[] weps = new BaseWeapon[] {
                gattlingGun,
                flakGun,
                laserGun,
                rocketLauncher,
                mineDeploy,
                missleBarrage
            };

            return weps;
        }


        /// <summary>
        /// Purchase handler. It marks as unlocked every spec whose weaponType has the same integer
        /// value as _weapon. BaseWeapon.WEAPON and WeaponsSpecs.WEAPON are compared by number, so
        /// both enums must list the weapon types in the same order for the right spec to match.
        /// </summary>
        public void unlockWeapon (BaseWeapon.WEAPON _weapon) {
            for (int i = 0; i < weaponsSpecs.Count; i++) {
                if ( (int)weaponsSpecs[i].weaponType == (int)_weapon) {
                    weaponsSpecs[i].setIsUnlocked(true);
                }
            }

            // The file is rewritten even when no spec matched. In that case it simply stores the
            // current values again.
            saveToFileChangedWeaponsUpgrades (weaponsSpecs);
        }

        #region Setters and Getters

        // get/set current weapons

        public BaseWeapon getCurrenOffensiveWeapon () {
            return currenOffensiveWeapon;
        }

        public BaseWeapon getCurrentDefensiveWeapon () {
            return currentDefensiveWeapon;
        }

        /// <summary>
        /// Only assigns the field. Nothing here checks whether the weapon is unlocked or whether it
        /// is offensive.
        /// </summary>
        public void setCurrentOffensiveWeapon (BaseWeapon _wep) {
            currenOffensiveWeapon = _wep;
        }

        public void setCurrentDefensiveWeapon (BaseWeapon _wep) {
            currentDefensiveWeapon = _wep;
        }
        #endregion

        public void getWeaponUpgrade (WeaponsSpecs.WEAPON _weapon) {
            for (int i = 0; i < weaponsSpecs.Count; i++) {
                if (weaponsSpecs[i].weaponType == _weapon) {
                }
            }

            switch (_weapon) {
                case WeaponsSpecs.WEAPON.GATTLING_GUN:
                    break;
                case WeaponsSpecs.WEAPON.FLAK_GUN:
                    break;
                case WeaponsSpecs.WEAPON.LASER_GUN:
                    break;
                case WeaponsSpecs.WEAPON.ROCKET_LAUNCHER:
                    break;
                case WeaponsSpecs.WEAPON.CALTROP_DEPLOY:
                    break;
                case WeaponsSpecs.WEAPON.MINE_DEPLOY:
                    break;
                case WeaponsSpecs.WEAPON.MISSLE_BARRAGE:
                    break;
                case WeaponsSpecs.WEAPON.OIL_BARREL:
                    break;
            }
        }

        /// <summary>
        /// Stores the startin weapon upgrades in asset.
        /// </summary>
        public void storeStartinWeaponUpgradesInAsset () {
            // Pairs weapons by position. Weapon i is copied into spec i only when their type
            // numbers agree, so weaponsSpecs must follow the order of getAllWeapons (gattling,
            // flak, laser, rocket, mine, missile) and hold at least six entries, or the indexing
            // throws.
            for (int i = 0; i < getAllWeapons().Length; i++) {
                if ((int)getAllWeapons() [i].weaponType == (int)weaponsSpecs[i].weaponType) {
                    weaponsSpecs [i].setWeaponUpgrade(getAllWeapons()[i].getDefaultUpgrade());
                    weaponsSpecs [i].setIsUnlocked(getAllWeapons()[i].getIsUnlocked());
                }
            }
        }

        /// <summary>
        /// Saves weapons data to file
        /// </summary>
        public void saveToFIleDefaultWeaponsUpgrades () {
            // Snapshot of the prefab defaults. For each weapon from getAllWeapons, its unlock flag
            // and default upgrade go into the container fields named for its type, and the result
            // overwrites the save file. weaponsSpecs is neither read nor changed here.
            WeaponsDataContainer storageWeaponsData = new WeaponsDataContainer ();

            for (int i = 0; i < getAllWeapons ().Length; i++) {
                // Gattling
                if ( (int) getAllWeapons() [i].weaponType == (int) BaseWeapon.WEAPON.GATTLING_GUN) {
                    storageWeaponsData.GattlingGun_isUnlocked = getAllWeapons () [i].getIsUnlocked ();
                    storageWeaponsData.GattlingGun_upgrade = getAllWeapons () [i].getDefaultUpgrade ();
                }
                // FlakGun
                if (getAllWeapons() [i].weaponType == BaseWeapon.WEAPON.FLAK_GUN) {
                    storageWeaponsData.FlakGun_isUnlocked = getAllWeapons () [i].getIsUnlocked ();
                    storageWeaponsData.FlakGun_upgrade = getAllWeapons () [i].getDefaultUpgrade ();
                }
                // LaserGun
                if (getAllWeapons() [i].weaponType == BaseWeapon.WEAPON.LASER_GUN) {
                    storageWeaponsData.LaserGun_isUnlocked = getAllWeapons () [i].getIsUnlocked ();
                    storageWeaponsData.LaserGun_upgrade = getAllWeapons () [i].getDefaultUpgrade ();
                }
                // Rocket Launcher

                if (getAllWeapons() [i].weaponType == BaseWeapon.WEAPON.ROCKET_LAUNCHER) {
                    storageWeaponsData.RocketLauncher_isUnlocked = getAllWeapons () [i].getIsUnlocked ();
                    storageWeaponsData.RocketLauncher_upgrade = getAllWeapons () [i].getDefaultUpgrade ();
                }

                // Mines deploy

                if ( getAllWeapons() [i].weaponType == BaseWeapon.WEAPON.MINE_DEPLOY ) {
                    storageWeaponsData.MineDeploy_isUnlocked = getAllWeapons() [i].getIsUnlocked ();
                    storageWeaponsData.MineDeploy_upgrade = getAllWeapons() [i].getDefaultUpgrade ();
                }

                if ( getAllWeapons () [i].weaponType == BaseWeapon.WEAPON.MISSLE_BARRAGE ) {
                    storageWeaponsData.MissileBarrage_isUnlocked = getAllWeapons() [i].getIsUnlocked ();
                    storageWeaponsData.MissileBarrage_upgrade = getAllWeapons() [i].getDefaultUpgrade();
                }
            }

            // persistentDataPath ends without a separator, so the leading slash in the file name
            // is what joins the two into one path.
            string _directory = "/WeaponsData.dat";
            string _path = Application.persistentDataPath;
            string fullPath = string.Format ("{0}{1}", _path, _directory);

            DataSerializer.WriteToBinaryFile (fullPath, storageWeaponsData, false);

            Debug.Log ("SAVED: Weapons Data [default].");
        }


        /// <summary>
        /// Writes the given specs to file. Each entry's unlock flag and current upgrade go into the
        /// container fields for its weaponType. If a type appears twice, the later entry wins.
        /// Caltrop and oil barrel entries have no container fields and are not stored.
        /// </summary>
        public void saveToFileChangedWeaponsUpgrades (List<WeaponsSpecs> _sourceWeaponsSpecs) {
            WeaponsDataContainer storageWeaponsData = new WeaponsDataContainer ();

            for (int i = 0; i < _sourceWeaponsSpecs.Count; i++) {
                // Gattling
                if( (int) _sourceWeaponsSpecs[i].weaponType == (int) WeaponsSpecs.WEAPON.GATTLING_GUN) {
                    storageWeaponsData.GattlingGun_isUnlocked = _sourceWeaponsSpecs [i].getIsUnlocked ();
                    storageWeaponsData.GattlingGun_upgrade = _sourceWeaponsSpecs [i].getWeaponUpgrade ();
                }
                // FlakGun
                if (_sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.FLAK_GUN) {
                    storageWeaponsData.FlakGun_isUnlocked = _sourceWeaponsSpecs [i].getIsUnlocked ();
                    storageWeaponsData.FlakGun_upgrade = _sourceWeaponsSpecs [i].getWeaponUpgrade ();
                }
                // LaserGun
                if (_sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.LASER_GUN) {
                    storageWeaponsData.LaserGun_isUnlocked = _sourceWeaponsSpecs [i].getIsUnlocked ();
                    storageWeaponsData.LaserGun_upgrade = _sourceWeaponsSpecs [i].getWeaponUpgrade ();
                }
                // Rocket Launcher

                if (_sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.ROCKET_LAUNCHER) {
                    storageWeaponsData.RocketLauncher_isUnlocked = _sourceWeaponsSpecs [i].getIsUnlocked ();
                    storageWeaponsData.RocketLauncher_upgrade = _sourceWeaponsSpecs [i].getWeaponUpgrade ();
                }

                // Mines deploy

                if ( _sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.MINE_DEPLOY ) {
                    storageWeaponsData.MineDeploy_isUnlocked = _sourceWeaponsSpecs[i].getIsUnlocked ();
                    storageWeaponsData.MineDeploy_upgrade = _sourceWeaponsSpecs[i].getWeaponUpgrade ();
                }

                if ( _sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.MISSLE_BARRAGE ) {
                    storageWeaponsData.MissileBarrage_isUnlocked = _sourceWeaponsSpecs[i].getIsUnlocked ();
                    storageWeaponsData.MissileBarrage_upgrade = _sourceWeaponsSpecs[i].getWeaponUpgrade ();
                }
            }

            // This is the same path used by the other writers and by the reader, so every save and
            // load here meets at one file.
            string _directory = "/WeaponsData.dat";
            string _path = Application.persistentDataPath;
            string fullPath = string.Format ("{0}{1}", _path, _directory);

            DataSerializer.WriteToBinaryFile (fullPath, storageWeaponsData, false);

            Debug.Log ("SAVED: Weapons Data.");
        }

        /// <summary>
        /// Loads up data from file and writes it into assets
        /// </summary>
        public void readWeaponsUpgradesFromFileIntoAsset (List<WeaponsSpecs> _sourceWeaponsSpecs) {
            // Path of weapons data

            string _directory = "/WeaponsData.dat";
            // The path is built exactly as in the writers, so the reader sees whatever the last
            // save wrote.
            string _path = Application.persistentDataPath;
            string fullPath = string.Format ("{0}{1}", _path, _directory);

            // Any exception thrown by this read, or by the loop below, propagates to loadData,
            // which answers by creating a new file.
            WeaponsDataContainer wsData = DataSerializer.ReadFromBinaryFile<WeaponsDataContainer> (fullPath);

            // - - - - - - - - - - - - - - - //
            for (int i = 0; i < _sourceWeaponsSpecs.Count; i++) {
                // Gattling
                if ( _sourceWeaponsSpecs[i].weaponType ==  WeaponsSpecs.WEAPON.GATTLING_GUN) {
                    // Specs are changed in place in the list that was passed in. Caltrop and oil
                    // barrel entries keep their values from the asset, since the file holds
                    // nothing for them.
                    _sourceWeaponsSpecs [i].setIsUnlocked (wsData.GattlingGun_isUnlocked);
                    _sourceWeaponsSpecs [i].setWeaponUpgrade (wsData.GattlingGun_upgrade);
                }
                // FlakGun
                if (_sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.FLAK_GUN) {
                    _sourceWeaponsSpecs [i].setIsUnlocked (wsData.FlakGun_isUnlocked);
                    _sourceWeaponsSpecs [i].setWeaponUpgrade (wsData.FlakGun_upgrade);
                }
                // LaserGun
                if (_sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.LASER_GUN) {
                    _sourceWeaponsSpecs [i].setIsUnlocked (wsData.LaserGun_isUnlocked);
                    _sourceWeaponsSpecs [i].setWeaponUpgrade (wsData.LaserGun_upgrade);
                }
                // Rocket Launcher

                if (_sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.ROCKET_LAUNCHER) {
                    _sourceWeaponsSpecs [i].setIsUnlocked (wsData.RocketLauncher_isUnlocked);
                    _sourceWeaponsSpecs [i].setWeaponUpgrade (wsData.RocketLauncher_upgrade);
                }

                // Mines deploy

                if ( _sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.MINE_DEPLOY ) {
                    _sourceWeaponsSpecs[i].setIsUnlocked (wsData.MineDeploy_isUnlocked);
                    _sourceWeaponsSpecs[i].setWeaponUpgrade (wsData.MineDeploy_upgrade);
                }

                if ( _sourceWeaponsSpecs[i].weaponType == WeaponsSpecs.WEAPON.MISSLE_BARRAGE ) {
                    _sourceWeaponsSpecs[i].setIsUnlocked (wsData.MissileBarrage_isUnlocked);
                    _sourceWeaponsSpecs[i].setWeaponUpgrade (wsData.MissileBarrage_upgrade);
                }
            }
            // - - - - - - - - - - - - - - - //
        }

        /// <summary>
        /// Upgrade purchase handler. It raises the upgrade of each spec whose type number matches
        /// and then saves the full list. For example, a flak spec at 9 goes to 10 and is saved;
        /// another purchase leaves it at 10, because addWeaponUpgrade stops there, but the file is
        /// still rewritten.
        /// </summary>
        public void updateWeaponSpecifications (BaseWeapon.WEAPON _weaponType) {
            for (int i = 0; i < weaponsSpecs.Count; i++) {
                if ((int) weaponsSpecs[i].weaponType == (int) _weaponType) {
                    weaponsSpecs [i].addWeaponUpgrade ();
                }
            }

            saveToFileChangedWeaponsUpgrades (weaponsSpecs);
        }

        /// <summary>
        /// Creates a save file if none was found.
        /// </summary>
        public void createSaveFile () {
            // First-run data. Only the gattling gun is forced unlocked. Flak, laser, rocket and
            // missile barrage are forced locked, and mine deploy takes its prefab's own flag.
            // Every upgrade starts at the prefab's default.
            WeaponsDataContainer storageWeaponsData = new WeaponsDataContainer ();

            for (int i = 0; i < getAllWeapons ().Length; i++) {
                // Gattling
                if ( (int) getAllWeapons() [i].weaponType == (int) BaseWeapon.WEAPON.GATTLING_GUN) {
                    storageWeaponsData.GattlingGun_isUnlocked = true;
                    storageWeaponsData.GattlingGun_upgrade = getAllWeapons() [i].getDefaultUpgrade();
                }
                // FlakGun
                if (getAllWeapons() [i].weaponType == BaseWeapon.WEAPON.FLAK_GUN) {
                    storageWeaponsData.FlakGun_isUnlocked = false;
                    storageWeaponsData.FlakGun_upgrade = getAllWeapons() [i].getDefaultUpgrade();
                }
                // LaserGun
                if (getAllWeapons() [i].weaponType == BaseWeapon.WEAPON.LASER_GUN) {
                    storageWeaponsData.LaserGun_isUnlocked = false;
                    storageWeaponsData.LaserGun_upgrade = getAllWeapons() [i].getDefaultUpgrade();
                }
                // Rocket Launcher

                if (getAllWeapons() [i].weaponType == BaseWeapon.WEAPON.ROCKET_LAUNCHER) {
                    storageWeaponsData.RocketLauncher_isUnlocked = false;
                    storageWeaponsData.RocketLauncher_upgrade = getAllWeapons() [i].getDefaultUpgrade();
                }

                // Mines deploy

                if ( getAllWeapons() [i].weaponType == BaseWeapon.WEAPON.MINE_DEPLOY ) {
                    storageWeaponsData.MineDeploy_isUnlocked = getAllWeapons() [i].getIsUnlocked ();
                    storageWeaponsData.MineDeploy_upgrade = getAllWeapons() [i].getDefaultUpgrade ();
                }

                if ( getAllWeapons () [i].weaponType == BaseWeapon.WEAPON.MISSLE_BARRAGE ) {
                    storageWeaponsData.MissileBarrage_isUnlocked = false;
                    storageWeaponsData.MissileBarrage_upgrade = getAllWeapons() [i].getDefaultUpgrade();
                }
            }

            string _directory = "/WeaponsData.dat";
            string _path = Application.persistentDataPath;
            string fullPath = string.Format ("{0}{1}", _path, _directory);

            // The new file overwrites any existing one at this path.
            DataSerializer.WriteToBinaryFile (fullPath, storageWeaponsData, false);

            // Reading the file back is what loads these starting values into weaponsSpecs. When
            // createSaveFile runs from loadData's catch block, an exception here is not caught
            // again and leaves loadData.
            readWeaponsUpgradesFromFileIntoAsset (weaponsSpecs);
        }

        /// <summary>
        /// The catch takes any exception type, not only a missing file. A failed read of an
        /// existing file also sends control to createSaveFile, which replaces that file with fresh
        /// defaults.
        /// </summary>
        public void loadData () {
            try {
                readWeaponsUpgradesFromFileIntoAsset (weaponsSpecs);
                Debug.Log ("LOADED: Weapons Data.");
            } catch ( System.Exception ) {
                createSaveFile ();
                Debug.Log ("CREATED: Weapons Data.");
            }
        }

        /// <summary>
        /// Persists the current weaponsSpecs through the same writer that the purchase handlers
        /// use.
        /// </summary>
        public void saveData () {
            saveToFileChangedWeaponsUpgrades (weaponsSpecs);
        }
    }

    #region Class - WeaponSpecs

    /// <summary>
    /// One weapon's saved record: its type, unlock flag and upgrade level, plus an ammo count that
    /// the save file does not hold.
    /// </summary>
    [System.Serializable]
    public class WeaponsSpecs {

        /// <summary>
        /// These are defined global weapons types that we use globally.
        /// </summary>
        public enum WEAPON {
            /// <summary>
            /// Members take the values 0 to 7 in this order. WeaponsAssets compares them by integer
            /// with BaseWeapon.WEAPON, so inserting or reordering a member changes which weapons
            /// match.
            /// </summary>
            GATTLING_GUN,
            FLAK_GUN,
            LASER_GUN,
            ROCKET_LAUNCHER,

            CALTROP_DEPLOY,
            MINE_DEPLOY,
            MISSLE_BARRAGE,
            OIL_BARREL
        }

        public WEAPON weaponType;
        /// <summary>
        /// The unlock flag, read and written through getIsUnlocked and setIsUnlocked.
        /// </summary>
        public bool isAvailable;

        /// <summary>
        /// Range only limits the Inspector field. setWeaponUpgrade and the file loader accept any
        /// int, while addWeaponUpgrade stops at 10.
        /// </summary>
        [Range (1, 10)]
        public int upgrade;

        /// <summary>
        /// Not part of WeaponsDataContainer, so it always starts from the asset's value.
        /// </summary>
        public int ammo = 10;

        public int getWeaponUpgrade () {
            return upgrade;
        }

        public void setWeaponUpgrade (int _val) {
            upgrade = _val;
        }

        /// <summary>
        /// Increments only while below 10. For example, 7 becomes 8, but 10 stays 10.
        /// </summary>
        public void addWeaponUpgrade () {
            if ( upgrade < 10) {
                upgrade++;
            }
        }

        public bool getIsUnlocked () {
            return isAvailable;
        }

        public void setIsUnlocked (bool _val) {
            isAvailable = _val;
        }
    }

    #endregion
}
