/*
 * Drives the car upgrade screen: four stat bars, four upgrade buttons with price labels, and an
 * accept/buy pair. Awake loads the persistent, cars and GUI data assets from Resources and checks
 * the inspector references. It then attaches a PurchaseCarUpgradeButton to each upgrade button,
 * handing it those assets and its base price. Every frame, Update reads the player's current car
 * from the cars data asset. A change of car refreshes the bars through the currentlyChosenCar
 * setter, and the car's unlock flag picks accept or buy. With automaticStatsRefresh on, prices and
 * bars also refresh every refreshDelay frames.
 */
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Car;
using UnityEngine;

using UnityEngine.UI;


namespace Assets.Source.Modules.HUD
{
    public class CarUpgradesMenu : MonoBehaviour
    {
    	
        [Header ( "Bars images")]
        public Image armorBarTargetImage;
        public Image topSpeedBarTargetImage;
        public Image accelBarTargetImage;
        public Image brakingBarTargetImage;

        [Header ( "Buttons")]
        public Button armorUpgradeButton;
        public Button topSpeedUpgradeButton;
        public Button accelUpgradeButton;
        public Button brakingUpgradeButton;
        public Button acceptButton;
        public Button buyButton;
        
        [Header ( "Prices texts & images")]
        public Text armorPriceText;
        public Text topSpeedPriceText;
        public Text accelPriceText;
        public Text brakingPriceText;
        public Image armorPriceImage;
        public Image topSpeedPriceImage;
        public Image accelPriceImage;
        public Image brakingPriceImage;
        
        /// <summary>
        /// Per-level base prices: a stat's shown and charged price is its current level times this
        /// value, and 255 is the largest base a byte holds.
        /// </summary>
        [Header ( "Prices numbers")]
        public byte armorUpgradePriceCoins ;
        public byte topSpeedUpgradePriceCoins ;
        public byte accelUpgradePriceCoins ;
        public byte brakingUpgradePriceCoins ;

        /// <summary>
        /// When false, this class never updates the price labels, and the bars update only when the
        /// car changes.
        /// </summary>
        public bool automaticStatsRefresh ;
        /// <summary>
        /// Number of frames between timed refreshes; see the countdown in Update.
        /// </summary>
        public byte refreshDelay = 10;
        /// <summary>
        /// Transform that the upgrade buttons spawn their pop-up windows at and parent them under.
        /// </summary>
        public Transform guiParent;
        
    /// <summary>
    /// Loaded from Resources in initAssets and shared with every PurchaseCarUpgradeButton created
    /// in initButtons.
    /// </summary>
    private PersistentDataAssets persistentDataAsset;
    private GlobalGUIAssets globalGuiAsset;
    private CarsDataAssets carsDataAsset;
    private CarController _carController;
    /// <summary>
    /// Countdown for the timed refresh, reset to refreshDelay in Start and after each refresh.
    /// </summary>
    private byte counter ;

    public CarController currentlyChosenCar{
        get{ return _carController;}

        // Only a different car triggers updateSpecifications, so assigning the same car each frame
        // costs just the comparison.
        set{ if(_carController != value)
            {
                _carController = value;
                updateSpecifications();
            }
        }
    }


    public void Awake()
    {
        // initAssets must run first, because initButtons passes the loaded assets into each
        // PurchaseCarUpgradeButton it creates.
        initAssets();
        initOtherElements();
        initButtons();
    }



    public void Start()
    {
        counter = refreshDelay ;
    }



    public void Update()
    {
            // Reassigned every frame; the setter filters out unchanged values.
            currentlyChosenCar = getCurrentCar();

            // A locked car shows only the buy button, an unlocked one only the accept button.
            if(getUnlockStateForChosenCarFromAsset()){
                     acceptButton.gameObject.SetActive(true);
                     buyButton.gameObject.SetActive(false);
            }else{
                     acceptButton.gameObject.SetActive(false);
                     buyButton.gameObject.SetActive(true);
            }

            if(automaticStatsRefresh)
            {
            // With refreshDelay 10, counter steps through 9, 8, … 1, returning early, and reaches
            // 0 on the tenth frame, which refreshes and resets it. Because counter is a byte, a
            // refreshDelay of 0 makes the first decrement wrap to 255, so refreshes come every 256
            // frames.
            counter--;
                if (counter > 0)
                {
                    // This return ends Update, so code added after this block would not run on
                    // every frame.
                    return;
                }
            updatePriceTexts();
            updateSpecifications();
            counter = refreshDelay ;
            }

    }


    private void initAssets(){
            persistentDataAsset = (PersistentDataAssets) Resources.Load("DataObjects/PersistentData") as PersistentDataAssets ;
            carsDataAsset = (CarsDataAssets) Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets ;
            globalGuiAsset = (GlobalGUIAssets) Resources.Load("DataObjects/GlobalGUIAsset") as GlobalGUIAssets ;      
            // The reference check only logs; the assets above are already loaded, and Awake goes
            // on to the next init step either way.
            if( !armorBarTargetImage || 
                !topSpeedBarTargetImage || 
                !accelBarTargetImage || 
                !brakingBarTargetImage ||
                !guiParent       
                )
                {
                    Debug.Log("Not all bars objects were assigned in inspector. Aborting");
                    return ;
                }
    }

    /// <summary>
    /// Checks the price labels and icons; like the other checks, it only logs and stops this
    /// method.
    /// </summary>
    private void initOtherElements(){
            if( !armorPriceText || 
                !topSpeedPriceText || 
                !accelPriceText || 
                !brakingPriceText
                )
                {
                    Debug.Log("Not all texts are assigned in the inspector. Aborting...");
                    return ;
                }

            if( !armorPriceImage || 
                !topSpeedPriceImage || 
                !accelPriceImage || 
                !brakingPriceImage
                )
                {
                    Debug.Log("Not all images are assigned in the inspector. Aborting...");
                    return ;
                }
    }

    /// <summary>
    /// Each upgrade button gets a PurchaseCarUpgradeButton added at runtime. Its init receives the
    /// shared assets, the GUI parent for pop-ups, its stat type, its byte base price boxed into the
    /// object parameter, and a name used in pop-up texts.
    /// </summary>
    private void initButtons(){
            if( !armorUpgradeButton || 
                !topSpeedUpgradeButton || 
                !accelUpgradeButton || 
                !brakingUpgradeButton ||
                !acceptButton ||
                !buyButton
                )
                {
                    // If any button is missing, none of the four purchase components are added.
                    Debug.Log("Not all buttons are assigned in the inspector. Aborting...");
                    return ;
                }



            armorUpgradeButton.gameObject.AddComponent<PurchaseCarUpgradeButton>().init(
                                                                            persistentDataAsset ,
                                                                            carsDataAsset,
                                                                            globalGuiAsset,                  
                                                                            guiParent, 
                                                                            PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE,  
                                                                            armorUpgradePriceCoins ,
                                                                            "Armor upgrade"
                                                                            );

            topSpeedUpgradeButton.gameObject.AddComponent<PurchaseCarUpgradeButton>().init(   
                                                                            persistentDataAsset ,
                                                                            carsDataAsset,
                                                                            globalGuiAsset,                                                                             
                                                                            guiParent,  
                                                                            PurchaseCarUpgradeButton.CAR_STATS_TYPE.TOP_SPEED_UPGRADE,  
                                                                            topSpeedUpgradePriceCoins ,
                                                                            "Top Speed upgrade"
                                                                            );

            accelUpgradeButton.gameObject.AddComponent<PurchaseCarUpgradeButton>().init(
                                                                            persistentDataAsset ,
                                                                            carsDataAsset,
                                                                            globalGuiAsset,                                                                             
                                                                            guiParent,  
                                                                            PurchaseCarUpgradeButton.CAR_STATS_TYPE.ACCEL_UPGRADE,  
                                                                            accelUpgradePriceCoins ,
                                                                            "Acceleration upgrade"                                     
                                                                            );

            brakingUpgradeButton.gameObject.AddComponent<PurchaseCarUpgradeButton>().init(
                                                                            persistentDataAsset ,
                                                                            carsDataAsset,
                                                                            globalGuiAsset,                                                                             
                                                                            guiParent,  
                                                                            PurchaseCarUpgradeButton.CAR_STATS_TYPE.BRAKING_UPGRADE,  
                                                                            brakingUpgradePriceCoins ,
                                                                            "Braking upgrade"                                         
                                                                            );
    }


        /// <summary>
        /// Linear search of the cars data list, comparing enum values as ints. The first entry for
        /// the chosen car gives its unlock flag, and a car with no entry counts as locked.
        /// </summary>
        private bool getUnlockStateForChosenCarFromAsset(){
            CarController currCar = currentlyChosenCar;
            for(int i =0 ; i < carsDataAsset.carDataUpgrades.Count; i++){
                if((int)carsDataAsset.carDataUpgrades[i].car == (int)currCar.carData.car){
                    return carsDataAsset.carDataUpgrades[i].isUnlocked ;
                }
            }
            return false ;
        }

        private CarController getCurrentCar(){
            return carsDataAsset.playerCurrentCar ;
        }

        /// <summary>
        /// Maps an upgrade level of 0–10 to an image fill of 0–1; for example, level 4 gives 4 / 10
        /// = 0.4.
        /// </summary>
        private float remapUpgradeValue(float _upgradeValue){
            return _upgradeValue/10f*1f ;
        }

        /// <summary>
        /// A stat is full only when its level equals 10; a car absent from the list is never full.
        /// </summary>
        private bool isUpgradeFull(PurchaseCarUpgradeButton.CAR_STATS_TYPE _statsType ){

            for(int i = 0 ; i < carsDataAsset.carDataUpgrades.Count ; i++){
                if((int)carsDataAsset.carDataUpgrades[i].car == (int)getCurrentCar().carData.car){
                    switch(_statsType){
                        case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE         :
                            return carsDataAsset.carDataUpgrades[i].getCarArmorUpgrade() == 10  ;

                        case PurchaseCarUpgradeButton.CAR_STATS_TYPE.TOP_SPEED_UPGRADE      :
                            return carsDataAsset.carDataUpgrades[i].getCarTopSpeedUpgrade() == 10 ;

                        case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ACCEL_UPGRADE          :
                            return carsDataAsset.carDataUpgrades[i].getCarAccelUpgrade() == 10 ;

                        case PurchaseCarUpgradeButton.CAR_STATS_TYPE.BRAKING_UPGRADE        :
                            return carsDataAsset.carDataUpgrades[i].getCarBrakingUpgrade() == 10 ;

                    }                    
                }
            }
           return false ;
        }

        private void updatePriceTexts(){

            // The price shown is level × base price: armor level 3 with armorUpgradePriceCoins 50
            // shows 150, and level 0 shows 0. PurchaseCarUpgradeButton.getNewPrice charges the
            // same product.
            CarData.CAR currCar = _carController.carData.car;
            for(int i =0 ; i < carsDataAsset.carDataUpgrades.Count; i++){
                if((int)carsDataAsset.carDataUpgrades[i].car == (int)currCar){

                    // A full stat shows the word full instead of a number.
                    armorPriceText.text = (isUpgradeFull(PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE)) ?
                    	"full" :
                    	(carsDataAsset.carDataUpgrades[i].getCarArmorUpgrade() * armorUpgradePriceCoins).ToString() ;
                    
                    topSpeedPriceText.text = (isUpgradeFull(PurchaseCarUpgradeButton.CAR_STATS_TYPE.TOP_SPEED_UPGRADE) )?
                    	"full" :
                    	(carsDataAsset.carDataUpgrades[i].getCarTopSpeedUpgrade() * topSpeedUpgradePriceCoins).ToString() ;
                    
                   accelPriceText.text = (isUpgradeFull(PurchaseCarUpgradeButton.CAR_STATS_TYPE.ACCEL_UPGRADE) )?
                    	"full":
                    	(carsDataAsset.carDataUpgrades[i].getCarAccelUpgrade() *  accelUpgradePriceCoins).ToString() ;
                    
                    brakingPriceText.text = (isUpgradeFull(PurchaseCarUpgradeButton.CAR_STATS_TYPE.BRAKING_UPGRADE))?
                    	"full" :
                    	(carsDataAsset.carDataUpgrades[i].getCarBrakingUpgrade()  *  brakingUpgradePriceCoins).ToString() ;

                }
            }
        }


        private void updateSpecifications()
        {
            // Reads the cached _carController, so a car must already be set; the setter calls this
            // right after assigning one.
            CarData.CAR currCar = _carController.carData.car;

            for (int i = 0; i < carsDataAsset.carDataUpgrades.Count; i++)
            {
                if ((int)carsDataAsset.carDataUpgrades[i].car == (int)currCar)
                {
                    armorBarTargetImage.fillAmount =  remapUpgradeValue(carsDataAsset.carDataUpgrades[i].getCarArmorUpgrade());
                    topSpeedBarTargetImage.fillAmount = remapUpgradeValue(carsDataAsset.carDataUpgrades[i].getCarTopSpeedUpgrade());
                    accelBarTargetImage.fillAmount = remapUpgradeValue(carsDataAsset.carDataUpgrades[i].getCarAccelUpgrade());
                    brakingBarTargetImage.fillAmount =  remapUpgradeValue(carsDataAsset.carDataUpgrades[i].getCarBrakingUpgrade());                    
                }
            }

        }




    }
}
