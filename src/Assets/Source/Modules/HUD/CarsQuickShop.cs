/*
 * Quick shop for buying cars. initiateCarPurchase reads the player's current car and opens a
 * pop-up for it: the car's purchase confirmation when the player can afford it, or a message
 * pop-up when not. Assets, prices and the pop-up prefab come from BaseQuickShop, whose setup Awake
 * and Start call. Update copies the current car into selectedCar every tenth frame.
 */
using Assets.Source.Base;
using Assets.Source.Modules.Car;
using UnityEngine;
using UnityEngine.UI;



namespace Assets.Source.Modules.HUD
{
    public class CarsQuickShop : BaseQuickShop
    {
    public CarController selectedCar ;
    /// <summary>
    /// Frame countdown for the selectedCar refresh; starts and resets at 10.
    /// </summary>
    int counter = 10;

    public void Awake()
    {
        initAssets();
    }



    public void Start()
    {
        initElements();
    }



    public void Update()
    {
        counter--;
        if(counter <= 0){
            if(selectedCar != getCurrentCar())
            {
                selectedCar = getCurrentCar();
            }
            counter = 10;
        }

    }

    /*************detailed purchase methods for each car from the shop ***/

    public void spawPurchasePopUpCarVan()
    {
        int itemPrice = purchaseData.vanPrice;
        int currentCoins = persistentData.getCoinsAmount();

        // A price greater than the coins opens the message pop-up, while equal coins are enough:
        // price 500 with 500 coins opens the van confirmation.
        if (itemPrice > currentCoins)
        {

            GameObject popUpShopGui = Instantiate(popUpShop, transform.position, Quaternion.identity) as GameObject;
            popUpShopGui.GetComponent<PopUpWindow>().initPopUpMessage();

            // Reparented to the root of this object's hierarchy after spawning at this object's
            // position.
            popUpShopGui.transform.SetParent(transform.root);
        }
        else
        {
            GameObject popUpShopGui = Instantiate(popUpShop, transform.position, Quaternion.identity) as GameObject;
            popUpShopGui.GetComponent<PopUpWindow>().initPopUpCarVan();

            popUpShopGui.transform.SetParent(transform.root);
        }
    }


    /// <summary>
    /// Same flow as the van, using the pickup price and pop-up.
    /// </summary>
    public void spawPurchasePopUpCarPickUp()
    {
        int itemPrice = purchaseData.pickupPrice;
        int currentCoins = persistentData.getCoinsAmount();


        if (itemPrice > currentCoins)
        {
            GameObject popUpShopGui = Instantiate(popUpShop, transform.position, Quaternion.identity) as GameObject;
            popUpShopGui.GetComponent<PopUpWindow>().initPopUpMessage();

            popUpShopGui.transform.SetParent(transform.root);
        }
        else
        {
            GameObject popUpShopGui = Instantiate(popUpShop, transform.position, Quaternion.identity) as GameObject;
            popUpShopGui.GetComponent<PopUpWindow>().initPopUpCarPickUp();

            popUpShopGui.transform.SetParent(transform.root);
        }
        
    }



    /// <summary>
    /// Same flow, using the racer price and pop-up.
    /// </summary>
    public void spawPurchasePopUpCarRacer()
    {
        int itemPrice = purchaseData.racerPrice;
        int currentCoins = persistentData.getCoinsAmount();


        if (itemPrice > currentCoins)
        {
            GameObject popUpShopGui = Instantiate(popUpShop, transform.position, Quaternion.identity) as GameObject;
            popUpShopGui.GetComponent<PopUpWindow>().initPopUpMessage();

            popUpShopGui.transform.SetParent(transform.root);
        }
        else
        {
            GameObject popUpShopGui = Instantiate(popUpShop, transform.position, Quaternion.identity) as GameObject;
            popUpShopGui.GetComponent<PopUpWindow>().initPopUpCarRacer();

            popUpShopGui.transform.SetParent(transform.root);
        }
    }


    public override void initiateCarPurchase()
    {
        CarData.CAR currCar = getCurrentCar().carData.car;
        // Only the racer, van and pickup have cases; any other car value opens no pop-up.
        switch (currCar)
        {
            case CarData.CAR.RACER:
                spawPurchasePopUpCarRacer();
                break;
            case CarData.CAR.VAN:
                spawPurchasePopUpCarVan();
                break;
            case CarData.CAR.PICKUP:
                spawPurchasePopUpCarPickUp();
                break;
        }
    }
    }
}
