/*
 * Handles a click on one button of a purchase confirmation popup. Awake loads the shared data
 * assets from Resources. One of the init methods then sets the button role, the item type and the
 * popup GameObject, and a click dispatches on that role. For OK, the item type picks a routine
 * that either passes a coin pack id to PurchaseManager or subtracts a fixed coin amount and
 * unlocks a car, weapon, level or area in the loaded assets. Each purchase routine, Cancel and Buy
 * Coins destroys the popup once it is done.
 */
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Car;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Source.Modules.HUD
{
    public class PopUpShopButton : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Role chosen by the init methods and switched on in OnPointerClick. The values start at
        /// zero, so a component left uninitialised, with nothing set in the inspector, acts as OK.
        /// </summary>
        public enum POPUP_BUTTON_TYPE
        {
            OK = 0,
            CANCEL,
            BUY_COINS
        };



        public POPUP_BUTTON_TYPE buttonType;
        public BasePurchasableItem.PURCHASABLE_ITEM_TYPE purchasableItemType;
        /// <summary>
        /// Level to unlock for the three level item types. Only the three-argument initOK sets it,
        /// so with the other overload it stays 0 on a fresh component.
        /// </summary>
        private int levelIndex;



        /// <summary>
        /// Popup root handed in by the init methods and destroyed by KillWIndow. PopUpWindow passes
        /// the same object to every button it wires, so any of them closes the whole popup.
        /// </summary>
        GameObject window;
        PersistentDataAssets persistentData;
        CarsDataAssets carsData;
        WeaponsAssets weaponsData;
        LevelsDataAsset levelsData;

        //---

        public void Awake()
        {
            // Each load uses an `as` cast, so a missing asset, or one of another type, leaves the
            // field null and the purchase routine that uses it throws. Awake runs as soon as
            // PopUpWindow adds this component, before any init call.
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            carsData = Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets;
            weaponsData = Resources.Load("DataObjects/WeaponsAssetsData") as WeaponsAssets;
            levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Runs on every click, before the role is examined.
            GUIManager.instance.updateReturnState();

            switch (buttonType)
            {
                case POPUP_BUTTON_TYPE.OK:

                    // Each purchase routine closes the popup itself, so this case does not call
                    // KillWIndow.
                    initiatePurchase();

                    AudioManager.instance.spawnUpgradeSoundMenu();
                    break;

                case POPUP_BUTTON_TYPE.CANCEL:
                    // Closing the popup is all Cancel does; no coins or unlock state are touched.
                    KillWIndow();

                    AudioManager.instance.spawnClickSoundMenu();
                    break;

                case POPUP_BUTTON_TYPE.BUY_COINS:
                    // The coins panel is loaded before the popup is destroyed. Destroy takes
                    // effect at the end of the frame, so both happen within the same click.
                    GUIManager.instance.loadCoinsPanel();
                    KillWIndow();

                    AudioManager.instance.spawnClickSoundMenu();
                    break;
            }
        }



        /// <summary>
        /// Overload for items that need no level index. levelIndex keeps whatever value it held,
        /// which is 0 on a fresh component.
        /// </summary>
        public void initOK(BasePurchasableItem.PURCHASABLE_ITEM_TYPE _purchasableItemType, GameObject _window)
        {
            buttonType = POPUP_BUTTON_TYPE.OK;
            purchasableItemType = _purchasableItemType;
            window = _window;
        }

        /// <summary>
        /// Overload used by the toy room, kitchen and attic level popups. The index is stored here
        /// and later passed to the level unlock routine.
        /// </summary>
        public void initOK(BasePurchasableItem.PURCHASABLE_ITEM_TYPE _purchasableItemType, GameObject _window, int _levelIndex)
        {
            buttonType = POPUP_BUTTON_TYPE.OK;
            purchasableItemType = _purchasableItemType;
            window = _window;
            levelIndex = _levelIndex;
        }

        /// <summary>
        /// Cancel and Buy Coins need no item type, so purchasableItemType stays at its default.
        /// </summary>
        public void initCancel(GameObject _window)
        {
            buttonType = POPUP_BUTTON_TYPE.CANCEL;
            window = _window;
        }

        public void initBuyButtonl(GameObject _window)
        {
            buttonType = POPUP_BUTTON_TYPE.BUY_COINS;
            window = _window;
        }



        /// <summary>
        /// Maps the item type set by initOK to its routine: coin pack types go to a billing
        /// request, while cars, weapons, levels and areas go to a fixed coin deduction plus an
        /// unlock. Example: a popup opened with initToyRoomLevelUnlockPopUp(4) stored levelIndex 4,
        /// so TOY_ROOM_LEVEL reaches initiatePurchaseToyRoomLevel(4), which subtracts 1000 coins
        /// and unlocks level 4.
        /// </summary>
        public void initiatePurchase()
        {
            switch (purchasableItemType)
            {
                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_X:
                    initiatePurchaseCoins1();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_XX:
                    initiatePurchaseCoins2();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_XXX:
                    initiatePurchaseCoins3();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.STARS_X:
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.STARS_XX:
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.STARS_XXX:
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.VAN:
                    initiatePurchaseVan();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.PICKUP:
                    initiatePurchasePickup();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.RACER:
                    initiatePurchaseRacer();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.GATTLING_GUN:
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.FLAK_GUN:
                    initiatePurchaseFlakGun();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.LASER_GUN:
                    initiatePurchaseLaserGun();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.ROCKET_LAUNCHER:
                    initiatePurchaseRocketLauncher();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.CALTROP_DEPLOY:
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.MINE_DEPLOY:
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.MISSLE_BARRAGE:
                    initiatePurchaseMissileBarrage();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.OIL_BARREL:
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.PACKAGE_CAR_WEAPON:
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.TOY_ROOM_LEVEL:
                    initiatePurchaseToyRoomLevel(levelIndex);
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.KITCHEN_LEVEL:
                    initiatePurchaseKitchenLevel(levelIndex);
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.ATTIC_LEVEL:
                    initiatePurchaseAtticLevel(levelIndex);
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.KITCHEN_AREA:
                    initiatePurchaseKitchenArea();
                    break;

                case BasePurchasableItem.PURCHASABLE_ITEM_TYPE.ATTIC_ARREA:
                    initiatePurchaseAtticArea();
                    break;
            }
        }

        public void initiatePurchaseCoins1()
        {
            // The string is passed as is to PurchaseManager, and no coins are added here. The
            // popup closes as soon as purchaseItem returns, without waiting for any result.
            PurchaseManager.instance.purchaseItem("c2500");

            Debug.Log("Requested from billing: " + "2500" + " coins...");

            KillWIndow();
        }

        public void initiatePurchaseCoins2()
        {
            PurchaseManager.instance.purchaseItem("c7500");

            Debug.Log("Requested from billing: " + "7500" + " coins...");

            KillWIndow();
        }

        public void initiatePurchaseCoins3()
        {
            PurchaseManager.instance.purchaseItem("c20000");

            Debug.Log("Requested from billing: " + "20000" + " coins...");

            KillWIndow();
        }

        public void initiatePurchaseVan()
        {
            // The amount is a literal and is not read from vanPrice in the purchase asset that the
            // popup displays, so editing one leaves the other unchanged. The same holds for every
            // car, weapon, level and area routine below.
            persistentData.subtractCoins(7500);
            Debug.Log("<color=green>Purchased Van for <color=yellow>7500</color> coins!</color>");
            carsData.unlockCar(CarData.CAR.VAN);

            KillWIndow();
        }

        public void initiatePurchasePickup()
        {
            persistentData.subtractCoins(20000);
            Debug.Log("<color=green>Purchased PickUp for <color=yellow>20000</color> coins!</color>");
            carsData.unlockCar(CarData.CAR.PICKUP);

            KillWIndow();
        }

        public void initiatePurchaseRacer()
        {
            persistentData.subtractCoins(35000);
            Debug.Log("<color=green>Purchased Racer for <color=yellow>35000</color> coins!</color>");
            carsData.unlockCar(CarData.CAR.RACER);

            KillWIndow();
        }

        public void initiatePurchaseFlakGun()
        {
            // Weapon routines follow the car pattern: subtract a literal amount from
            // persistentData, then unlock the weapon in weaponsData by its BaseWeapon.WEAPON
            // value.
            persistentData.subtractCoins(7500);
            Debug.Log("<color=green>Purchased FlakGun for <color=yellow>7500</color> coins!</color>");
            weaponsData.unlockWeapon(BaseWeapon.WEAPON.FLAK_GUN);

            KillWIndow();
        }

        public void initiatePurchaseLaserGun()
        {
            persistentData.subtractCoins(5000);
            Debug.Log("<color=green>Purchased LaserGun for <color=yellow>5000</color> coins!</color>");
            weaponsData.unlockWeapon(BaseWeapon.WEAPON.LASER_GUN);

            KillWIndow();
        }

        public void initiatePurchaseRocketLauncher()
        {
            persistentData.subtractCoins(10000);
            Debug.Log("<color=green>Purchased RocketLauncher for <color=yellow>10000</color> coins!</color>");
            weaponsData.unlockWeapon(BaseWeapon.WEAPON.ROCKET_LAUNCHER);

            KillWIndow();
        }

        public void initiatePurchaseMissileBarrage()
        {
            persistentData.subtractCoins(2500);
            Debug.Log("<color=green>Purchased Missile Barrage for <color=yellow>2500</color> coins!</color>");
            weaponsData.unlockWeapon(BaseWeapon.WEAPON.MISSLE_BARRAGE);

            KillWIndow();
        }

        public void initiatePurchaseToyRoomLevel(int _levelIndex)
        {
            // The level routines differ only in the literal cost (1000, 2000, 3000) and the log
            // text. The index comes from the argument, which initiatePurchase fills from
            // levelIndex.
            persistentData.subtractCoins(1000);
            Debug.Log("<color=green>Purchased Toy Room Level for <color=yellow>1000</color> coins!</color>");
            levelsData.unlockLevel(_levelIndex);

            KillWIndow();
        }

        public void initiatePurchaseKitchenLevel(int _levelIndex)
        {
            persistentData.subtractCoins(2000);
            Debug.Log("<color=green>Purchased Kitchen Level for <color=yellow>2000</color> coins!</color>");
            levelsData.unlockLevel(_levelIndex);

            KillWIndow();
        }

        public void initiatePurchaseAtticLevel(int _levelIndex)
        {
            persistentData.subtractCoins(3000);
            Debug.Log("<color=green>Purchased Attic Level for <color=yellow>3000</color> coins!</color>");
            levelsData.unlockLevel(_levelIndex);

            KillWIndow();
        }

        public void initiatePurchaseKitchenArea()
        {
            persistentData.subtractCoins(8000);
            Debug.Log("<color=green>Purchased Attic Level for <color=yellow>8000</color> coins!</color>");
            // Area routines unlock by an AreaItemButton.AREA value instead of an index. Here the
            // kitchen costs 8000 and the attic 27000.
            levelsData.unlockArea(AreaItemButton.AREA.KITCHEN);

            KillWIndow();
        }

        public void initiatePurchaseAtticArea()
        {
            persistentData.subtractCoins(27000);
            Debug.Log("<color=green>Purchased Attic Level for <color=yellow>27000</color> coins!</color>");
            levelsData.unlockArea(AreaItemButton.AREA.ATTIC);

            KillWIndow();
        }

        public void KillWIndow()
        {
            // Destroy is deferred to the end of the current frame, so code after a KillWIndow
            // call, such as the click sound, still runs.
            Destroy(window);
        }
    }//class
}//namespace
