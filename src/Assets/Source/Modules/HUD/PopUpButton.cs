/*
 * Handles the yes and cancel buttons of a purchase confirmation. A click on a yes button starts
 * the purchase for the stored item type. A click on a cancel button destroys the object this
 * component is on. The setters and getters only store and return the purchase name and the money,
 * coin and star prices.
 */
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Car;
using Assets.Source.Modules.Player;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Source.Modules.HUD {
    public class PopUpButton : MonoBehaviour, IPointerClickHandler {
        public enum CONFIRMATION_BUTTON_TYPE { YES, CANCEL }
        public CONFIRMATION_BUTTON_TYPE confirmationButtonType;
        private ConfirmationPurchase.OBJECT_TYPE objectType;
        private BaseWeapon.WEAPON weaponType;
        private CarData.CAR carType;
        private PurchaseCarUpgradeButton.CAR_STATS_TYPE CarStatsType;
        private CarController _carController;
        private string purchaseName;
        private float priceMoney;
        private int priceCoins;
        private int priceStars;
        private CarsDataAssets carsDataAsset;

        private void initiatePurchase() {
            // Only car-stat purchases act: they raise EventManager.onPurchasedAction with the car
            // from _carController and the stat type, skipping the call when nothing is subscribed;
            // weapon and car purchases do nothing here.
            switch(objectType) {
                case ConfirmationPurchase.OBJECT_TYPE.CAR_SPECS:
                if(EventManager.onPurchasedAction != null) {
                    EventManager.onPurchasedAction(_carController.carData.car, CarStatsType);
                }
                // Logs the name stored by setPurchaseName.
                Debug.Log("purchased [ +1 ] " + getPurchaseName());
                break;
                case ConfirmationPurchase.OBJECT_TYPE.WEAPON:
                break;
            }
        }

        private void abourtPurchase() {
            Destroy(this.gameObject);
        }

        public void OnPointerClick(PointerEventData eventData) {
            // The button type comes from the public field, so it is set in the inspector; any
            // other value is ignored.
            switch(confirmationButtonType) {
                case CONFIRMATION_BUTTON_TYPE.YES:
                initiatePurchase();
                break;

                case CONFIRMATION_BUTTON_TYPE.CANCEL:
                abourtPurchase();
                break;
            }
        }

        public void setPurchaseName(string _val) {
            purchaseName = _val;
        }

        public string getPurchaseName() {
            return this.purchaseName;
        }

        public void setPriceMoney(float _val) {
            this.priceMoney = _val;
        }

        public float getPriceMoney() {
            return this.priceMoney;
        }

        public void setPriceCoins(int _val) {
            this.priceCoins = _val;
        }

        public int getPriceCoins() {
            return this.priceCoins;
        }

        public void setPriceStars(int _val) {
            this.priceStars = _val;
        }

        public int getPriceStars() {
            return this.priceStars;
        }

        private CarController getCurrentCar() {
            return carsDataAsset.playerCurrentCar;
            
        }
    }
}
