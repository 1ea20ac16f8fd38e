namespace Assets.Source.Base
{
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.Car;
    using UnityEngine;

    /// <summary>
    /// A shop reached from outside the shop panel, such as the garage's buy button. Derived shops
    /// open the shop pop-up for what they sell.
    /// </summary>
    public abstract class BaseQuickShop : MonoBehaviour
    {
        public PurchaseDataAsset purchaseData;
        public PersistentDataAssets persistentData;
        public GameObject popUpShop;

        protected GlobalGUIAssets guiData;
        protected CarsDataAssets carsData;

        //-------------------------------------------------------------------------------------------
        public void initAssets()
        {
            guiData = Resources.Load("DataObjects/GlobalGUIAsset") as GlobalGUIAssets;
            purchaseData = Resources.Load("DataObjects/PurchaseDataAsset") as PurchaseDataAsset;
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            carsData = Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets;
        }

        /// <summary>
        /// Needs initAssets first, for the pop-up prefab.
        /// </summary>
        public void initElements()
        {
            popUpShop = guiData.popUpWindowShop;
        }

        /// <summary>
        /// The car the player has chosen, as the cars asset keeps it.
        /// </summary>
        public CarController getCurrentCar()
        {
            return carsData.playerCurrentCar;
        }

        public abstract void initiateCarPurchase();
    }
}
