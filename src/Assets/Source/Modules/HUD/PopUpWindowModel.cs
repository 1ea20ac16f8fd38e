/*
 * Holds the state of one pop-up window: its kind, the item it offers and the price.
 * PopUpWindowController creates one in Awake and writes its fields directly. The two
 * initializePopUp overloads set the same fields in a single call, one for car and weapon items and
 * one for shop items.
 */
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.Car;
using Assets.Source.Modules.HUD;

namespace Assets.Source.Modules.HUD
{
    /// <summary>
    /// Generic pop-up window model
    /// </summary>
    public class PopUpWindowModel
    {
        /// <summary>
        /// The controller shows an OK button only for CONFIRMATION windows; MESSAGE windows offer
        /// cancel and possibly buy coins.
        /// </summary>
        public enum POP_UP_TYPE
        {
            MESSAGE,
            CONFIRMATION
        }

        public enum ITEM_TYPE
        {
            NONE,
            CAR,
            CAR_UPGRADE,
            WEAPON,
            WEAPON_UPGRADE,
        }

        public enum WEAPON_TYPE
        {
            NONE,
            GATTLING_GUN,
            FLAK_GUN,
            LASER_GUN,
            ROCKET_LAUNCHER,
            MINE_DEPLOY,
            MISSILE_BARRAGE,
        }
        public enum CAR_UPGRADE_TYPE
        {
            NONE,
            ARMOR_UPGRADE,
            TOP_SPEED_UPGRADE,
            ACCEL_UPGRADE,
            BRAKING_UPGRADE
        }

        public enum WEAPON_UPGRADE_TYPE
        {
            NONE,
            DAMAGE_UPGRADE
        }
        public enum PURCHASE_TYPE
        {
            NONE,
            COINS,
            STARS,
            MONEY,
        }

        private PopUpWindowController _controller;
        /// <summary>
        /// Boxed so that both int and float prices fit; null until the controller stores one.
        /// </summary>
        public object price;
        public BasePurchasableItem.PURCHASABLE_ITEM_TYPE purchasableItemType;

        public POP_UP_TYPE popUpType;
        public ITEM_TYPE itemType;
        public CarData.CAR carType;
        public WEAPON_TYPE weaponType;
        public PurchaseCarUpgradeButton.CAR_STATS_TYPE carUpgradeType;
        public WEAPON_UPGRADE_TYPE weaponUpgradeType;
        public PURCHASE_TYPE purchaseType;

        public PopUpWindowModel(PopUpWindowController _controller)
        {
            this._controller = _controller;
        }

        /// <summary>
        /// Sets every car and weapon field; price and purchasableItemType keep their previous
        /// values.
        /// </summary>
        public void initializePopUp(POP_UP_TYPE _popUpType, ITEM_TYPE _itemType, CarData.CAR _carType, WEAPON_TYPE _weaponType, PurchaseCarUpgradeButton.CAR_STATS_TYPE _carUpgradeType, WEAPON_UPGRADE_TYPE _weaponUpgradeType, PURCHASE_TYPE _purchaseType)
        {
            this.popUpType = _popUpType;
            this.itemType = _itemType;
            this.carType = _carType;
            this.weaponType = _weaponType;
            this.carUpgradeType = _carUpgradeType;
            this.weaponUpgradeType = _weaponUpgradeType;
            this.purchaseType = _purchaseType;
        }

        /// <summary>
        /// Shop counterpart that sets only the window kind and the shop item kind.
        /// </summary>
        public void initializePopUp(POP_UP_TYPE _popUpType, BasePurchasableItem.PURCHASABLE_ITEM_TYPE _purchasableItemType)
        {
            popUpType = _popUpType;
            purchasableItemType = _purchasableItemType;
        }
    }
}
