/*
 * Handles clicks on the buttons of the purchase pop-up. A controller adds this component to a
 * button and calls one of the initButton overloads to copy in the button kind, the item, the price
 * and the persistent data asset. OnPointerClick then branches on the button kind. CANCEL and
 * BUY_COINS close the window, and BUY_COINS opens the coins panel first. OK passes the item
 * through ProcessPurchaseRequest, which raises EventManager purchase events for upgrades, then
 * subtracts the price from the stored coins and closes the window. initButton must run before the
 * first click, because the click path reads persistentData and price.
 */
using System;
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Source.Modules.HUD
{
    /// <summary>
    /// this class defines a set of actions that are executed on click by OK or CANCEL buttons
    /// </summary>
    public class PopUpWindowButton : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Chooses the branch in OnPointerClick. OK is the first member, so a field of this type
        /// holds OK until something assigns it.
        /// </summary>
        public enum BUTTON_TYPE
        {
            OK,
            CANCEL,
            BUY_COINS
        }

        /// <summary>
        /// Set by the first initButton overload; the second overload does not assign it.
        /// </summary>
        public BUTTON_TYPE buttonType;
        /// <summary>
        /// Boxed price. The first overload stores whatever object the caller passes and the second
        /// stores a boxed float. The OK branch unboxes it with (int), so on that path it must hold
        /// a boxed int; a boxed float or any other type throws InvalidCastException.
        /// </summary>
        public object price;
        /// <summary>
        /// Root of the pop-up window. KillWindowPopUp destroys this whole object, not just the
        /// button.
        /// </summary>
        public GameObject _windowPopUp;
        /// <summary>
        /// Shop item kind, set only by the second initButton overload and read only by
        /// ProcessPurchaseRequestShop.
        /// </summary>
        public BasePurchasableItem.PURCHASABLE_ITEM_TYPE purchasableItemType;

        /// <summary>
        /// Purchase details used on the OK path: _itemType picks the branch in
        /// ProcessPurchaseRequest, and _carType, _carUpgradeType and _weaponType become the event
        /// arguments.
        /// </summary>
        public PopUpWindowModel.POP_UP_TYPE _popUpType;
        public PopUpWindowModel.ITEM_TYPE _itemType;
        public Car.CarData.CAR _carType;
        public PurchaseCarUpgradeButton.CAR_STATS_TYPE _carUpgradeType;
        public BaseWeapon.WEAPON _weaponType;
        public PopUpWindowModel.WEAPON_UPGRADE_TYPE _weaponUpgradeType;
        public PopUpWindowModel.PURCHASE_TYPE _purchaseType;
        /// <summary>
        /// Coin store, set by either initButton overload; the OK branch subtracts the price from
        /// it.
        /// </summary>
        private PersistentDataAssets persistentData;

        /// <summary>
        /// Every click first calls GUIManager.updateReturnState, whatever the button kind. The
        /// three if blocks test the same field, so only one of them runs per click.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            GUIManager.instance.updateReturnState();

            if (buttonType == BUTTON_TYPE.BUY_COINS)
            {
                Debug.Log("buy coins");
                // The coins panel is loaded before the window is destroyed.
                GUIManager.instance.loadCoinsPanel();
                KillWindowPopUp();
                AudioManager.instance.spawnClickSoundMenu();
            }

            if (buttonType == BUTTON_TYPE.CANCEL)
            {
                Debug.Log("cancel");
                KillWindowPopUp();
                AudioManager.instance.spawnClickSoundMenu();
            }

            if (buttonType == BUTTON_TYPE.OK)
            {
                // Purchase events fire first and the coins are subtracted afterwards, whether or
                // not any listener handled the event. For example, a JEEP armour upgrade priced
                // 200 raises onPurchasedAction(JEEP, ARMOR_UPGRADE) and then removes 200 coins.
                ProcessPurchaseRequest();

                // This (int) is an unboxing conversion, not a numeric one.
                persistentData.subtractCoins((int)price);

                Debug.Log("purchase request has been processed... price: " + price);
                // Destroy takes effect only after the current frame's update, so the sound call
                // below still runs on this component.
                KillWindowPopUp();
                AudioManager.instance.spawnUpgradeSoundMenu();
            }
        }

        /// <summary>
        /// Used by PopUpWindowController for OK, CANCEL and BUY_COINS buttons. It copies every
        /// argument into fields without checks, so a null _persistentData only shows up as an
        /// exception when OK is clicked.
        /// </summary>
        public void initButton(BUTTON_TYPE _buttonType, GameObject _windowPopUp, PopUpWindowModel.POP_UP_TYPE _popUpType, PopUpWindowModel.ITEM_TYPE _itemType, Car.CarData.CAR _carType, PurchaseCarUpgradeButton.CAR_STATS_TYPE _carUpgradeType, BaseWeapon.WEAPON _weaponType, object _price, PersistentDataAssets _persistentData)
        {
            persistentData = _persistentData;
            this._windowPopUp = _windowPopUp;
            buttonType = _buttonType;
            this._popUpType = _popUpType;
            this._itemType = _itemType;
            this._carType = _carType;
            this._carUpgradeType = _carUpgradeType;
            this._weaponType = _weaponType;
            this.price = _price;
        }

        /// <summary>
        /// Used for shop items. It sets the item kind, window, coin store and a boxed float price,
        /// and leaves buttonType and the car and weapon fields unchanged.
        /// </summary>
        public void initButton(GameObject _windowPopUp,BasePurchasableItem.PURCHASABLE_ITEM_TYPE _purchasableItemType, float _price, PersistentDataAssets _persistentData)
        {
            purchasableItemType = _purchasableItemType;
            persistentData = _persistentData;
            this._windowPopUp = _windowPopUp;
            this.price = _price;
        }

        /// <summary>
        /// Each listed shop item kind matches a case with no action; a value outside the listed
        /// members throws ArgumentOutOfRangeException.
        /// </summary>
        private void ProcessPurchaseRequestShop()
        {
            switch (purchasableItemType)
            {
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_X:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_XX:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_XXX:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.STARS_X:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.STARS_XX:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.STARS_XXX:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.VAN:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.PICKUP:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.RACER:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.GATTLING_GUN:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.FLAK_GUN:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.LASER_GUN:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.ROCKET_LAUNCHER:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.CALTROP_DEPLOY:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.MINE_DEPLOY:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.MISSLE_BARRAGE:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.OIL_BARREL:
                    break;
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.PACKAGE_CAR_WEAPON:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps the stored item to an EventManager event. Only CAR_UPGRADE and WEAPON_UPGRADE raise
        /// anything; NONE, CAR and WEAPON return without effect.
        /// </summary>
        private void ProcessPurchaseRequest()
        {


            switch (_itemType)
            {
                case PopUpWindowModel.ITEM_TYPE.NONE:
                    break;
                case PopUpWindowModel.ITEM_TYPE.CAR:
                    break;
                case PopUpWindowModel.ITEM_TYPE.CAR_UPGRADE:
                    // Every car and stat pairing below makes the same call with the stored values.
                    // A car or stat outside the listed members matches no case and raises nothing.
                    switch (_carType)
                    {
                        case Car.CarData.CAR.JEEP:
                            switch (_carUpgradeType)
                            {
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.TOP_SPEED_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ACCEL_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.BRAKING_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                            }
                            break;
                        case Car.CarData.CAR.VAN:
                            switch (_carUpgradeType)
                            {
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.TOP_SPEED_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ACCEL_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.BRAKING_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                            }
                            break;
                        case Car.CarData.CAR.PICKUP:
                            switch (_carUpgradeType)
                            {
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.TOP_SPEED_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ACCEL_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.BRAKING_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                            }
                            break;
                        case Car.CarData.CAR.RACER:
                            switch (_carUpgradeType)
                            {
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.TOP_SPEED_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ACCEL_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;
                                case PurchaseCarUpgradeButton.CAR_STATS_TYPE.BRAKING_UPGRADE:
                                    InitiateCarUpgradePurchase(_carType, _carUpgradeType);
                                    break;

                            }
                            break;
                    }
                    break;
                case PopUpWindowModel.ITEM_TYPE.WEAPON:
                    break;
                case PopUpWindowModel.ITEM_TYPE.WEAPON_UPGRADE:
                    // The weapon upgrade event carries only the weapon; _weaponUpgradeType is not
                    // passed.
                    InitiateWeaponUpgradePurchase(_weaponType);
                    break;
            }
        }

        /// <summary>
        /// Raises onPurchasedAction with the car and the stat. The null check is needed because
        /// invoking a delegate with no subscribers throws NullReferenceException; when there are
        /// none, the purchase is only logged.
        /// </summary>
        private void InitiateCarUpgradePurchase(Car.CarData.CAR _carTypeToUpgrade,
            PurchaseCarUpgradeButton.CAR_STATS_TYPE _carUpgradeType)
        {
            if (EventManager.onPurchasedAction != null)
            {
                EventManager.onPurchasedAction(_carTypeToUpgrade, _carUpgradeType);
            }
            else
            {
                Debug.Log("No listeners for the car upgrade found");
            }
        }

        /// <summary>
        /// Same pattern as the car upgrade: raises onPurchasedWeaponUpgradeAction only when
        /// something has subscribed, and logs otherwise.
        /// </summary>
        private void InitiateWeaponUpgradePurchase(BaseWeapon.WEAPON _weaponToUpgrade)
        {
            if (EventManager.onPurchasedWeaponUpgradeAction != null)
            {
                EventManager.onPurchasedWeaponUpgradeAction(_weaponToUpgrade);
            }
            else
            {
                Debug.Log("No listeners for the weapon upgrade found");
            }
        }

        /// <summary>
        /// Closes the window for every button kind by destroying the object stored by initButton.
        /// </summary>
        private void KillWindowPopUp()
        {
            Destroy(_windowPopUp);
        }

    }
}
