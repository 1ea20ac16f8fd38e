/*
 * Stores the player profile (name, coins, stars, controls type) alongside references to the
 * current car and weapons, which are kept in memory only. initData loads two ScriptableObjects
 * from Resources and then reads PersData.dat under Application.persistentDataPath. If reading
 * throws, it writes a default profile: "Unnamed", 100 coins, 0 stars and BUTTONS_ONLY. Coin
 * changes made through addCoins and subtractCoins are written to disk at once. The star, name and
 * controls setters change memory only until saveData runs.
 */
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Inputs;
using Assets.Source.Modules.DataHandling;
using Assets.Source.Modules.HUD;
using Assets.Source.Modules.Spawning;
using System;
using UnityEngine;

namespace Assets.Source.Modules.AssetsHandling
{
    public class PersistentDataAssets : ScriptableObject, IData, ISave
    {
        public enum CONTROLS
        {
            BUTTONS_ONLY,
            AUTO_ACCEL_AND_BUTTONS,
            JOYSTICK_AND_BUTTONS
        }

        [Header("PLAYER PROFILE")]
        public string playerName;
        public int    coinsAmount;
        /// <summary>
        /// It is private and has no SerializeField, so Unity neither shows nor stores it on the
        /// asset; its value comes only from the save file.
        /// </summary>
        private int    starsAmount;

        [Header("CONTROLS TYPE")]
        public CONTROLS controlsType;

        [Header("PLAYER CAR")]
        public GameObject playerCurrentCar;

        [Header("WEAPONS")]
        public BaseWeapon currentOffensiveWeapon = null;
        public BaseWeapon currentDefensiveWeapon = null;

        /// <summary>
        /// These are filled by initData; until that call they are null.
        /// </summary>
        private CarsDataAssets carsAssets;
        private WeaponsAssets weaponsAssets;


        public void initData()
        {
            // The "as" cast yields null when the resource is missing or is of another type, and
            // nothing here checks for that.
            carsAssets = Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets;
            weaponsAssets = Resources.Load("DataObjects/WeaponsAssetsData") as WeaponsAssets;

            loadData();
      }

        /*******************************************************************************/
        // COINS 
        /*******************************************************************************/
        public void setCointsAmount(int _amount) { coinsAmount = _amount; }
        public int getCoinsAmount() { return coinsAmount; }
        /// <summary>
        /// Adds the amount as given, then rewrites the whole profile file.
        /// </summary>
        public void addCoins(int _mult)
        {
            coinsAmount += _mult;
            saveData();
        }

        /// <summary>
        /// The balance is clamped at zero before saving. For example, 30 coins minus 50 gives -20,
        /// which becomes 0.
        /// </summary>
        public void subtractCoins(int amount)
        {
            coinsAmount -= amount;
            if(coinsAmount < 0)
            {
                coinsAmount = 0;
            }
            saveData();
        }

        /*******************************************************************************/
        // STARS 
        /*******************************************************************************/
        public void setStarsAmount(int _amount) { starsAmount = _amount; }
        public int getStarsAmount() { return starsAmount; }
        /// <summary>
        /// Unlike the coin methods, this does not save, so the new total survives only if saveData
        /// is called later.
        /// </summary>
        public void addStars(int _mult) { starsAmount += _mult; }

        /*******************************************************************************/
        // PLAYER NAME 
        /*******************************************************************************/
        public void setPlayername(string _name) {
            playerName = _name;
        }

        public string getPlayerName() {
            return playerName;
        }

        /*******************************************************************************/
        // CONTROLS 
        /*******************************************************************************/
        public void setControlsType(CONTROLS _controlsType) {
            controlsType = _controlsType;
        }

        public CONTROLS getControlsType() {
            return controlsType;
        }

        /*******************************************************************************/
        // PLAYER CAR 
        /*******************************************************************************/
        public void setPlayerCurrentCar(GameObject _car) {
            playerCurrentCar = _car;
        }

        public GameObject getPlayerCurrentCar() {
            return playerCurrentCar;
        }

        /*******************************************************************************/
        // CURRENT WEAPON 
        /*******************************************************************************/
        public void setCurrentOffensiveWeapon(BaseWeapon _weapon)
        {
            currentOffensiveWeapon = _weapon;
        }

        public BaseWeapon getCurrentOffensiveWeapon()
        {
            return currentOffensiveWeapon;
        }

        public void setCurrentDefensiveWeapon(BaseWeapon _weapon)
        {
            currentDefensiveWeapon = _weapon;
        }

        public BaseWeapon getCurrentDefensiveWeapon()
        {
            return currentDefensiveWeapon;
        }

        /*******************************************************************************/
        // SAVE DATA 
        /*******************************************************************************/
        public void savePersistentData()
        {
            // Takes a snapshot of the four profile values; the car and weapon references are never
            // written.
            Assets.Source.Modules.DataHandling.PersistentDataContainer dataContainer = new Assets.Source.Modules.DataHandling.PersistentDataContainer();
            dataContainer.playerName = getPlayerName();
            dataContainer.coinsAmount = getCoinsAmount();
            dataContainer.starsAmount = getStarsAmount();
            dataContainer.controlsType = getControlsType();


            string fileName = "/PersData.dat";
            string path = Application.persistentDataPath;
            string directory = path + fileName;
            // Replaces the file on every save.
            DataSerializer.WriteToBinaryFile(directory, dataContainer);
            Debug.Log("SAVED: Persistent Data.");
        }

        public void loadPersistentData()
        {
            string fileName = "/PersData.dat";
            string path = Application.persistentDataPath;
            string directory = path + fileName;
            // A failed read throws up to loadData, which treats the failure as "no profile yet".
            PersistentDataContainer loadedData = DataSerializer.ReadFromBinaryFile<PersistentDataContainer>(directory);

            setPlayername(loadedData.playerName);
            setCointsAmount(loadedData.coinsAmount);
            setStarsAmount(loadedData.starsAmount);
            setControlsType(loadedData.controlsType);
        }

        public void createSaveFile()
        {
            // The defaults are set in memory first, so the asset already holds them. Unlike the
            // levels asset, this file is not read back after writing.
            setPlayername("Unnamed");
            setCointsAmount(100);
            setStarsAmount(0);
            setControlsType(CONTROLS.BUTTONS_ONLY);
            Assets.Source.Modules.DataHandling.PersistentDataContainer dataContainer = new Assets.Source.Modules.DataHandling.PersistentDataContainer();
            dataContainer.playerName            = getPlayerName();
            dataContainer.coinsAmount           = getCoinsAmount();
            dataContainer.starsAmount           = getStarsAmount();
            dataContainer.controlsType          = getControlsType();

            string fileName                     = "/PersData.dat";
            string path                         = Application.persistentDataPath;
            string directory                    = path + fileName;

            DataSerializer.WriteToBinaryFile(directory, dataContainer);
        }

        public void resetPersistentDataManually()
        {
            // Overwrites the saved profile with the defaults, which discards coins and stars.
            createSaveFile();
        }

        public void loadData()
        {
            try
            {
                loadPersistentData();

                Debug.Log("LOADED: Persistent Data.");
            }
            catch (Exception e)
            {
              // Any exception here, including a corrupt file, replaces the stored profile with the
              // defaults.
              createSaveFile();
              Debug.Log("CREATED: Persistent Data.");
          } 
         }

        public void saveData()
        {
            // This is the ISave entry point; it delegates so that callers and the coin methods
            // share one write path.
            savePersistentData();
        }
    }
}
