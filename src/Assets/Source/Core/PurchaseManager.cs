namespace Assets.Source.Core
{
    using Assets.Source.Modules.AssetsHandling;
    using Billing;
    using UnityEngine;

    /// <summary>
    /// Sells the coin packs for money through the store's billing. Coins are added only when the
    /// billing answers that the product was paid.
    /// </summary>
    public class PurchaseManager : MonoBehaviour
    {
        public static PurchaseManager instance;

        private PersistentDataAssets persistentData;

        //-------------------------------------------------------------------------------------------
        public void Awake()
        {
            instance = this;
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
        }

        /// <summary>
        /// The product id names the coins it gives: "c2500", "c7500", "c20000".
        /// </summary>
        public void purchaseItem(string _productId)
        {
            if (!Store.purchase(_productId))
            {
                Debug.Log("Billing: " + _productId + " was not paid, no coins added.");
                return;
            }

            int _coins = getCoinsAmount(_productId);
            persistentData.addCoins(_coins);
            Debug.Log("Billing: " + _productId + " paid, " + _coins + " coins added.");
        }

        //-------------------------------------------------------------------------------------------
        private int getCoinsAmount(string _productId)
        {
            switch (_productId)
            {
                case "c2500":
                    return 2500;
                case "c7500":
                    return 7500;
                case "c20000":
                    return 20000;
            }
            return 0;
        }
    }
}
