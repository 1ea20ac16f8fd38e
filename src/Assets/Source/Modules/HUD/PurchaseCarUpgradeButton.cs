/*
 * Handles a click on one car upgrade button. CarUpgradesMenu calls init right after adding this
 * component, and Update then keeps the chosen car, its type and the button's interactable state in
 * step with the cars data asset each frame. A click on an unlocked car checks the stat: a full
 * stat opens a message naming the purchase. Otherwise the price (base price × current level) is
 * compared with the player's coins. Then either a purchase confirmation pop-up or a
 * not-enough-coins message is spawned under the parent transform.
 */
using System;
using UnityEngine;

using UnityEngine.UI ;
using UnityEngine.EventSystems;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Base;
using Assets.Source.Modules.Car;

namespace Assets.Source.Modules.HUD
{
    public class PurchaseCarUpgradeButton : MonoBehaviour , IPointerClickHandler
    {
        public enum CAR_STATS_TYPE{
            ARMOR_UPGRADE           ,
            TOP_SPEED_UPGRADE       ,
            ACCEL_UPGRADE           ,
            BRAKING_UPGRADE                    
        }
        /// <summary>
        /// Set from the current car in Update; isUpgradeFull and the price lookups read this field,
        /// so they reflect the car as of the last Update.
        /// </summary>
        public CarData.CAR  carType;
        public CAR_STATS_TYPE CarStatsType ;

        /// <summary>
        /// Base price per level as passed to init, stored as object and converted with
        /// Convert.ToInt32 whenever a price is computed.
        /// </summary>
        object initialPrice;
        object price ;
        string purchaseName;

        public CarController _carController;
        CarsDataAssets carsDataAsset;
        GlobalGUIAssets globalGuiAsset;
        PersistentDataAssets persistentData;
        Transform parentObject ;

        public CarController currentlyChosenCar{
            get{ return _carController;}

            set{ if(_carController != value)
                {
                    _carController = value;
                }
            }
        }

        public void init(PersistentDataAssets _persistentData , CarsDataAssets _carsDataAsset , GlobalGUIAssets _globalGuiAsset , Transform _parent , CAR_STATS_TYPE carStatsType , object _price , string _purchaseName)
        {

            persistentData =  _persistentData;
            carsDataAsset = _carsDataAsset;
            globalGuiAsset = _globalGuiAsset;
            parentObject = _parent ;

            CarStatsType = carStatsType ;
            // init must run before the first Update or click, because Update and every lookup read
            // carsDataAsset.
            initialPrice = _price ;
            setPurchaseName(_purchaseName);
        }


        public void OnPointerClick(PointerEventData eventData)
        {

            // Clicks on a locked car do nothing, and Update also keeps the button non-interactable
            // in that case.
            if(getUnlockStateForChosenCarFromAsset())            {

                if( !isUpgradeFull(CarStatsType)){

                    // Coins equal to the price are enough: base 50 at level 3 costs 150, so 150
                    // coins passes.
                    if( persistentData.getCoinsAmount() >= getNewPrice(Convert.ToInt32(initialPrice)  , carType ,CarStatsType ))
                    {
                        spawnPopUpWindow();
                    }else
                    {
                        // The first argument of spawnMessage goes to initializeMessagePopUp; this
                        // class passes 1 here, with a buy-coins prompt, and 0 for the full notice.
                        spawnMessage(1 , "You don't have enough coins!\nBuy coins now?");
                    }

                }else{
                    spawnMessage(0 ,string.Format("{0} is full!", getPurchaseName()) );
                }

            }
        }


        public void Update()
        {
            // Re-reads the player's current car each frame, so a car change made elsewhere is
            // picked up on the next frame.
            currentlyChosenCar = getCurrentCar();
            carType = currentlyChosenCar.carData.car ;
            GetComponent<Button>().interactable = getUnlockStateForChosenCarFromAsset();
        }


        /// <summary>
        /// The price is base × current level, so level 0 costs 0; RoundToInt only converts the
        /// integer product back to int.
        /// </summary>
        private int getNewPrice(int _initialPrice , CarData.CAR _carType , CAR_STATS_TYPE _statsType)
        {
            int upgradeLevel = getCurrentUpgradeLevel(_carType , _statsType);

            int newPrice = Mathf.RoundToInt(_initialPrice * upgradeLevel );
            return newPrice;
        }

        /// <summary>
        /// Returns the requested stat's level from the first list entry for the car, or 0 when the
        /// car has no entry.
        /// </summary>
        int getCurrentUpgradeLevel(CarData.CAR _carType , CAR_STATS_TYPE _statsType   ){
            for(int i = 0 ; i < carsDataAsset.carDataUpgrades.Count ; i++){
                if((int)carsDataAsset.carDataUpgrades[i].car == (int)_carType){

                    switch(_statsType){
                        case CAR_STATS_TYPE.ARMOR_UPGRADE         :
                            return carsDataAsset.carDataUpgrades[i].getCarArmorUpgrade();

                        case CAR_STATS_TYPE.TOP_SPEED_UPGRADE      :
                            return carsDataAsset.carDataUpgrades[i].getCarTopSpeedUpgrade() ;

                        case CAR_STATS_TYPE.ACCEL_UPGRADE          :
                            return carsDataAsset.carDataUpgrades[i].getCarAccelUpgrade() ;

                        case CAR_STATS_TYPE.BRAKING_UPGRADE        :
                            return carsDataAsset.carDataUpgrades[i].getCarBrakingUpgrade() ;
                    }                    
                }
            }
            return 0 ;
        }
        /// <summary>
        /// A car with no entry in the list counts as locked.
        /// </summary>
        private bool getUnlockStateForChosenCarFromAsset(){
            CarController currCar = currentlyChosenCar ;
            for(int i =0 ; i < carsDataAsset.carDataUpgrades.Count; i++){
                if((int)carsDataAsset.carDataUpgrades[i].car == (int)currCar.carData.car){
                    return carsDataAsset.carDataUpgrades[i].isUnlocked ;
                }
            }
            return false ;
        }

        public void setPurchaseName(string _val){
            purchaseName = _val ;
        }
        public string getPurchaseName(){
            return purchaseName;
        }
        public  object getPrice(){
                return price ;
        }
        public void setPrice(object _val){
                price = _val ;
        }
        private CarController getCurrentCar()
        {
            return carsDataAsset.playerCurrentCar;
        }

        /// <summary>
        /// Full means exactly level 10; a car without an entry is never full.
        /// </summary>
        private bool isUpgradeFull( CAR_STATS_TYPE _statsType ){

            for(int i = 0 ; i < carsDataAsset.carDataUpgrades.Count ; i++){
                if((int)carsDataAsset.carDataUpgrades[i].car == (int)carType){
                    switch(_statsType){
                        case CAR_STATS_TYPE.ARMOR_UPGRADE         :
                            return carsDataAsset.carDataUpgrades[i].getCarArmorUpgrade() == 10  ;

                        case CAR_STATS_TYPE.TOP_SPEED_UPGRADE      :
                            return carsDataAsset.carDataUpgrades[i].getCarTopSpeedUpgrade() == 10 ;

                        case CAR_STATS_TYPE.ACCEL_UPGRADE          :
                            return carsDataAsset.carDataUpgrades[i].getCarAccelUpgrade() == 10 ;

                        case CAR_STATS_TYPE.BRAKING_UPGRADE        :
                            return carsDataAsset.carDataUpgrades[i].getCarBrakingUpgrade() == 10 ;

                    }                    
                }
            }
           return false ;
        }


        private void spawnPopUpWindow()
        {
            string itemName = string.Format("Do you confirm the purchase of {0}?", getPurchaseName());

            GameObject popUpWindowInstance = globalGuiAsset.popUpWindow;

            GameObject spawnedPopUpWindow = Instantiate(popUpWindowInstance, parentObject.position, Quaternion.identity) as GameObject;

        // The price is recomputed at spawn time from the current level, so it matches the level at
        // the moment the pop-up opens.
        int newPrice = getNewPrice(Convert.ToInt32(initialPrice), carType ,CarStatsType );

            spawnedPopUpWindow.GetComponentInChildren<PopUpWindowController>().initializePurchasePopUp(
                    PopUpWindowModel.ITEM_TYPE.CAR_UPGRADE,
                    carType,               //car type - default if purchase is not a car or car upgrade
                    CarStatsType,           //stats of the car to upgrade - default if purchase is not car or car upgrade
                    BaseWeapon.WEAPON.GATTLING_GUN ,        //weapon type - default if purchase is not a weapon upgrade or weapon
                    PopUpWindowModel.WEAPON_UPGRADE_TYPE.NONE,          //weapons upgrade type if purchase is a weapon upgrade
                    PopUpWindowModel.PURCHASE_TYPE.COINS,
                    newPrice ,      //price for the given purchase
                    itemName
                    );
            // The pop-up is instantiated at the parent's position, then reparented under it.
            spawnedPopUpWindow.transform.SetParent(parentObject);
        }


        private void spawnMessage(int n, string _message)
        {
            string itemName =  _message;

            GameObject popUpWindowInstance = globalGuiAsset.popUpWindow;

            GameObject spawnedPopUpWindow = Instantiate(popUpWindowInstance, parentObject.position, Quaternion.identity) as GameObject;

            spawnedPopUpWindow.GetComponentInChildren<PopUpWindowController>().initializeMessagePopUp(n, itemName);
            spawnedPopUpWindow.transform.SetParent(parentObject);
        }



    }
}
