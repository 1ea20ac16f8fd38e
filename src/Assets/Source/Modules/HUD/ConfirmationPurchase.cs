/*
 * Holds the settings of a purchase confirmation pop-up: the kind of item being confirmed (car, car
 * stats or weapon), the specific weapon, car and stat, and its yes, cancel and value-text
 * elements. Awake only checks that those three UI references are assigned and logs when one is
 * missing. destroyPopUp removes the whole pop-up object.
 */
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Car;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.Modules.HUD {
    public class ConfirmationPurchase : MonoBehaviour {
        public enum OBJECT_TYPE { CAR, CAR_SPECS, WEAPON }
        public OBJECT_TYPE objectType;
        public BaseWeapon.WEAPON weaponType;
        public CarData.CAR carType;
        public PurchaseCarUpgradeButton.CAR_STATS_TYPE CarStatsType;
        public Button yesButton;
        public Button cancelButton;
        public Text valueText;
        private byte armorUpgradePriceCoins;
        private byte topSpeedUpgradePriceCoins;
        private byte accelUpgradePriceCoins;
        private byte brakingUpgradePriceCoins;

        // Use this for initialization
        public void Awake() {
            initObjects();
        }

        private void initAssets() {

        }

        private void initObjects() {
            if(!yesButton || !cancelButton || !valueText) {
                Debug.Log("Not all the elements were found");
                return;
            }
        }

        private void destroyPopUp() {
            Destroy(this.gameObject);
        }
    }
}
