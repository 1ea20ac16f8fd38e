/*
 * Fills a purchase confirmation popup for one item and wires its buttons. Awake loads the data
 * assets from Resources, and the caller then invokes one init method. That method writes the price
 * from purchaseData and a question into the two texts, records the item type, and adds a
 * PopUpShopButton to OK and Cancel with this GameObject as the window to destroy. initPopUpMessage
 * instead hides the price and OK button and shows Buy Coins. The added components then handle the
 * clicks, perform the purchase and destroy this popup.
 */
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.Modules.HUD
{
    public class PopUpWindow : MonoBehaviour
    {
        public Button okButton;
        public Button cancelButton;
        public Button buyCoinsButton;
        /// <summary>
        /// Set by each init method and handed to the OK handler. It is the only link between this
        /// window's text and what the OK click buys.
        /// </summary>
        public BasePurchasableItem.PURCHASABLE_ITEM_TYPE purchasableItemType;

        public Text messageText;
        public Text valueText;

        /// <summary>
        /// Public and serialized, but initAssets replaces each reference in Awake, so values
        /// assigned in the inspector are overwritten.
        /// </summary>
        public CarsDataAssets carsData;
        public WeaponsAssets weaponsData;
        public PersistentDataAssets persistentData;
        public PurchaseDataAsset purchaseData;
        public LevelsDataAsset levelsData;



        //---

        public void Awake()
        {
            // Assets must be loaded before any init method runs, since those read purchaseData.
            // Awake of an active object runs during Instantiate, so a caller may invoke an init
            // method right after instantiating.
            initAssets();
            initElements();
        }

        public void Start()
        {
            // Makes this Canvas use its own sorting order rather than the parent Canvas's. It
            // needs a Canvas on this GameObject; if GetComponent returns null, this line throws.
            GetComponent<Canvas>().overrideSorting = true;
        }

        //---

        private void initAssets()
        {
            // The `as` casts leave a field null when its asset is missing or of another type. A
            // null purchaseData makes every init method except initPopUpMessage throw.
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            carsData = Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets;
            weaponsData = Resources.Load("DataObjects/WeaponsAssetsData") as WeaponsAssets;
            purchaseData = Resources.Load("DataObjects/PurchaseDataAsset") as PurchaseDataAsset;
            levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;
        }



        private void initElements()
        {
            // Unity's overloaded bool conversion treats destroyed objects as missing too, not only
            // null references.
            if (!okButton || !cancelButton || !messageText || !valueText || !buyCoinsButton)
            {
                Debug.Log("Some elements were not initialized.");
                return;
            }
        }



        public void initPopUpCoinsPack1()
        {
            // The price shows as its ToString output through {0}. The coin count in the message is
            // a literal and is not read from any asset.
            valueText.text = string.Format(
                            "Price: {0}",
                            purchaseData.coinsPack1Price);

            messageText.text = string.Format(
                            "Would you like to purchase {0} coins?", "2500");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_X;

            // AddComponent runs the new PopUpShopButton's Awake at once, so its assets are loaded
            // before initOK configures it. Each call adds another component, so only one init
            // method should be called per window; a second one stacks another handler on each
            // button, and one click would run both.
            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initPopUpCoinsPack2()
        {
            valueText.text = string.Format(
                            "Price: {0}",
                            purchaseData.coinsPack2Price);

            messageText.text = string.Format(
                            "Would you like to purchase {0} coins?", "7500");

            // The coin pack popups differ only in price field, literal count and item type
            // (COINS_X, COINS_XX, COINS_XXX). The OK handler maps that type to the product id it
            // requests.
            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_XX;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initPopUpCoinsPack3()
        {
            valueText.text = string.Format(
                            "Price: {0}",
                            purchaseData.coinsPack3Price);

            messageText.text = string.Format(
                            "Would you like to purchase {0} coins?", "20000");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_XXX;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initPopUpCarVan()
        {
            // Car and weapon popups label the price in coins, matching the coin deduction the OK
            // handler performs; coin pack popups show the bare price value.
            valueText.text = string.Format(
                              "Price: {0} coins",
                              purchaseData.vanPrice);

            messageText.text = string.Format(
                            "Would you like to purchase {0}?", "Van");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.VAN;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }



        public void initPopUpCarPickUp()
        {
            valueText.text = string.Format(
                              "Price: {0} coins",
                              purchaseData.pickupPrice);

            messageText.text = string.Format(
                            "Would you like to purchase {0}?", "Pickup");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.PICKUP;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initPopUpCarRacer()
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.racerPrice);

            messageText.text = string.Format(
                            "Would you like to purchase {0}?", "Racer");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.RACER;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }



        public void initPopUpWeaponFG()
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.flakGunPrice);

            messageText.text = string.Format(
                           "Would you like to purchase {0}?", "Flak Gun");

            // Weapon popups use FLAK_GUN, LASER_GUN, ROCKET_LAUNCHER and MISSLE_BARRAGE, each
            // handled by a matching unlock routine in PopUpShopButton.
            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.FLAK_GUN;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initPopUpWeaponLG()
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.laserGunPrice);

            messageText.text = string.Format(
                           "Would you like to purchase {0}?", "Laser Gun");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.LASER_GUN;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initPopUpWeaponRL()
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.rocketLauncherPrice);

            messageText.text = string.Format(
                            "Would you like to purchase {0}?", "Rocket Launcher");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.ROCKET_LAUNCHER;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initPopUpWeaponMB()
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.missileBarragePrice);

            messageText.text = string.Format(
                            "Would you like to purchase {0}?", "Missile Barrage");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.MISSLE_BARRAGE;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        /// <summary>
        /// The level index is not shown to the player; it travels only through the three-argument
        /// initOK to the unlock call. Example: initToyRoomLevelUnlockPopUp(2) shows
        /// toyRoomLevelPrice and, on OK, subtracts 1000 coins and unlocks level 2.
        /// </summary>
        public void initToyRoomLevelUnlockPopUp(int _levelIndex)
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.toyRoomLevelPrice);

            // string.Format with no arguments returns the format string unchanged, so the message
            // is fixed text.
            messageText.text = string.Format(
                           "Would you like to unlock the level?");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.TOY_ROOM_LEVEL;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject, _levelIndex);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initKitchenLevelUnlockPopUp(int _levelIndex)
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.kitchenLevelPrice);

            messageText.text = string.Format(
                            "Would you like to unlock the level?");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.KITCHEN_LEVEL;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject, _levelIndex);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initAtticLevelUnlockPopUp(int _levelIndex)
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.atticLevelPrice);

            messageText.text = string.Format(
                           "Would you like to unlock the level?");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.ATTIC_LEVEL;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject, _levelIndex);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }



        /// <summary>
        /// The OK handler unlocks areas by a fixed enum value, so this popup takes no index and
        /// uses the two-argument initOK.
        /// </summary>
        public void initKitchenAreaUnlockPopUp()
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.kitchenAreaPrice);

            messageText.text = string.Format(
                            "Would you like to unlock the area?");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.KITCHEN_AREA;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initAtticAreaUnlockPopUp()
        {
            valueText.text = string.Format(
                             "Price: {0} coins",
                             purchaseData.atticAreaPrice);

            messageText.text = string.Format(
                           "Would you like to unlock the area?");

            purchasableItemType = BasePurchasableItem.PURCHASABLE_ITEM_TYPE.ATTIC_ARREA;

            okButton.gameObject.AddComponent<PopUpShopButton>().initOK(purchasableItemType, gameObject);
            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
        }

        public void initPopUpMessage()
        {
            // Turns the popup into a low-balance prompt: the price line and OK button are hidden
            // and Buy Coins is shown, leaving Cancel and Buy Coins as the active buttons. Either
            // one destroys this window, and Buy Coins first opens the coins panel through
            // GUIManager.
            valueText.gameObject.SetActive(false);

            messageText.text = string.Format("You don't have enough coins.\nBuy coins now?");

            okButton.gameObject.SetActive(false);
            buyCoinsButton.gameObject.SetActive(true);

            cancelButton.gameObject.AddComponent<PopUpShopButton>().initCancel(gameObject);
            // initBuyButtonl sets the BUY_COINS role, so no item type is passed and no purchase is
            // made from this window.
            buyCoinsButton.gameObject.AddComponent<PopUpShopButton>().initBuyButtonl(gameObject);
        }
    }//class
}//namespace
