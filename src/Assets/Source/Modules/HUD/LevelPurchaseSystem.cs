/*
 * Opens pop-ups for unlocking levels and areas. Awake loads the GUI, levels, persistent-data and
 * purchase-data assets, then takes the shop pop-up prefab from the GUI asset. Each spawn method
 * compares a price from the purchase asset with the player's coins. If the price is higher, it
 * opens the pop-up through initPopUpMessage; otherwise it opens the pop-up set up for that
 * specific unlock. Every pop-up is placed under the root of this object's hierarchy.
 */
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Source.Modules.HUD {
    public class LevelPurchaseSystem : MonoBehaviour {
        public GameObject popUpShop;
        public GlobalGUIAssets guiData;
        public LevelsDataAsset levelsData;
        public PersistentDataAssets persistentData;
        public PurchaseDataAsset purchaseData;

        // Use this for initialization
        public void Awake() {
            initAssets();
            // initElements reads guiData, so it must run after initAssets has loaded it.
            initElements();
        }

        // Update is called once per frame
        public void Update() {
            // initObjects has an empty body, so this per-frame call has no effect.
            initObjects();
        }

        private void initObjects() {

        }

        private void initAssets() {
            guiData = Resources.Load("DataObjects/GlobalGUIAsset") as GlobalGUIAssets;
            levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            purchaseData = Resources.Load("DataObjects/PurchaseDataAsset") as PurchaseDataAsset;
        }

        private void initElements() {
            popUpShop = guiData.popUpWindowShop;
        }

        /// <summary>
        /// Only a price strictly greater than the coin count blocks the unlock: with a price of
        /// 100, 100 coins open the unlock pop-up and 99 coins open the message pop-up.
        /// </summary>
        public void spawnToyRoomLevelUnlockPopUp(int _levelIndex) {
            int _costToUnlock = (int)purchaseData.toyRoomLevelPrice;
            int _playerCoins = persistentData.getCoinsAmount();

            if(_costToUnlock > _playerCoins) {
                // The pop-up is created at this object's position with no rotation and configured
                // before it is reparented.
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                _window.GetComponent<PopUpWindow>().initPopUpMessage();
                // Reparenting to the hierarchy root makes the pop-up a child of the topmost
                // transform above this object, not of this object itself.
                _window.transform.SetParent(this.transform.root);
            }else {
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                // The level index is passed on to the pop-up's toy-room level initialiser.
                _window.GetComponent<PopUpWindow>().initToyRoomLevelUnlockPopUp(_levelIndex);
                _window.transform.SetParent(this.transform.root);
            }
        }

        /// <summary>
        /// Same check and pop-ups as spawnToyRoomLevelUnlockPopUp, priced by kitchenLevelPrice and
        /// using the kitchen level initialiser.
        /// </summary>
        public void spawnKitchenLevelUnlockPopUp(int _levelIndex) {
            int _costToUnlock = (int)purchaseData.kitchenLevelPrice;
            int _playerCoins = persistentData.getCoinsAmount();

            if(_costToUnlock > _playerCoins) {
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                _window.GetComponent<PopUpWindow>().initPopUpMessage();
                _window.transform.SetParent(this.transform.root);
            } else {
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                _window.GetComponent<PopUpWindow>().initKitchenLevelUnlockPopUp(_levelIndex);
                _window.transform.SetParent(this.transform.root);
            }
        }

        /// <summary>
        /// Same pattern, priced by atticLevelPrice and using the attic level initialiser.
        /// </summary>
        public void spawnAtticLevelUnlockPopUp(int _levelIndex) {
            int _costToUnlock = (int)purchaseData.atticLevelPrice;
            int _playerCoins = persistentData.getCoinsAmount();

            if(_costToUnlock > _playerCoins) {
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                _window.GetComponent<PopUpWindow>().initPopUpMessage();
                _window.transform.SetParent(this.transform.root);
            } else {
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                _window.GetComponent<PopUpWindow>().initAtticLevelUnlockPopUp(_levelIndex);
                _window.transform.SetParent(this.transform.root);
            }
        }

        /// <summary>
        /// Area unlocks take no level index; the price comes from kitchenAreaPrice and the setup
        /// from initKitchenAreaUnlockPopUp.
        /// </summary>
        public void spawnKitchenAreaUnlockPopUp() {
            int _costToUnlock = (int)purchaseData.kitchenAreaPrice;
            int _playerCoins = persistentData.getCoinsAmount();

            if(_costToUnlock > _playerCoins) {
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                _window.GetComponent<PopUpWindow>().initPopUpMessage();
                _window.transform.SetParent(this.transform.root);
            } else {
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                _window.GetComponent<PopUpWindow>().initKitchenAreaUnlockPopUp();
                _window.transform.SetParent(this.transform.root);
            }
        }

        /// <summary>
        /// Same as the kitchen area, using atticAreaPrice and initAtticAreaUnlockPopUp.
        /// </summary>
        public void spawnAtticAreaUnlockPopUp() {
            int _costToUnlock = (int)purchaseData.atticAreaPrice;
            int _playerCoins = persistentData.getCoinsAmount();

            if(_costToUnlock > _playerCoins) {
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                _window.GetComponent<PopUpWindow>().initPopUpMessage();
                _window.transform.SetParent(this.transform.root);
            } else {
                GameObject _window = Instantiate(popUpShop, this.transform.position, Quaternion.identity) as GameObject;
                _window.GetComponent<PopUpWindow>().initAtticAreaUnlockPopUp();
                _window.transform.SetParent(this.transform.root);
            }
        }
    }
}
