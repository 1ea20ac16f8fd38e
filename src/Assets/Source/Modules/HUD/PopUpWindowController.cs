/*
 * Sets up the purchase pop-up window. It loads the persistent data asset and creates a
 * PopUpWindowModel. Its initializers fill the model, show or hide the OK, cancel and buy-coins
 * buttons and the value text, and attach a configured PopUpWindowButton to each visible button.
 * Awake must finish before any initializer runs, because the initializers write to the model that
 * Awake creates. After setup, clicks are handled by the attached buttons, which also destroy this
 * window.
 */
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.Modules.HUD
{
    /// <summary>
    /// this class controls visibility of the pop-up window for purchasing items
    /// </summary>
    public class PopUpWindowController : MonoBehaviour
    {
        /// <summary>
        /// Inspector references. The initializers toggle these objects and add handlers to them, so
        /// each must be assigned.
        /// </summary>
        public Button okButton, buyCoinsButton, cancelButton;
        public Text messageText, valueText;
        private Transform parentObject;
        private PopUpWindowModel model;
        /// <summary>
        /// Loaded from Resources in Awake and handed to every attached button for coin subtraction.
        /// </summary>
        private PersistentDataAssets persistentData;

        /// <summary>
        /// Elements are loaded before the model is built. Both run in Awake, which Unity calls
        /// during Instantiate for an active object, so they are ready when a script calls an
        /// initializer right after creating the window.
        /// </summary>
        public void Awake()
        {
            InitializeElements();
            InitializeModel();
        }

        public void Start()
        {
            SetRectangle();
        }

        public void Update()
        {
        }

        /// <summary>
        /// Sets sizeDelta to zero. When the anchors are stretched to the parent's corners, this
        /// makes the rect exactly the anchor area.
        /// </summary>
        private void SetRectangle()
        {
            var globalWindowTransform = new Vector4(0, 0, 0, 0);
            var rectTransform = GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(globalWindowTransform.x, globalWindowTransform.y);
        }

        private void InitializeElements()
        {
            parentObject = transform.root;
            // Resources.Load returns null for a missing path, and the as cast returns null for a
            // different type, so persistentData can be null here.
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            // The check only logs; the initializers later use these references either way.
            if (okButton == null || cancelButton == null || messageText == null || valueText == null ||
                buyCoinsButton == null)
            {
                Debug.Log("Not all GUI elements were found");
                return;
            }
        }

        private void InitializeModel()
        {
            model = new PopUpWindowModel(this);
        }

        /// <summary>
        /// Shop variant. It records the item kind in the model, hides the value text and the OK
        /// button, shows cancel, and attaches a handler built with the shop initButton overload.
        /// _price reaches the handler as a boxed float.
        /// </summary>
        public void initializePurchasePopUp(BasePurchasableItem.PURCHASABLE_ITEM_TYPE _purchasableItemType, float _price, string _message = "empty message")
        {
            model.popUpType = PopUpWindowModel.POP_UP_TYPE.CONFIRMATION;
            model.purchasableItemType = _purchasableItemType;

            valueText.gameObject.SetActive(false);
            cancelButton.gameObject.SetActive(true);
            okButton.gameObject.SetActive(false);

            cancelButton.gameObject.AddComponent<PopUpWindowButton>()
                .initButton(gameObject, _purchasableItemType, _price, persistentData);
        }

        /// <summary>
        /// Confirmation variant for cars, upgrades and weapons. It fills the model, shows the
        /// message and price, shows OK and cancel, and hides buy coins. Both buttons get handlers
        /// with the same item data and differ only in buttonType; the OK handler's price must be a
        /// boxed int for its coin subtraction.
        /// </summary>
        public void initializePurchasePopUp(PopUpWindowModel.ITEM_TYPE _itemType, Car.CarData.CAR _carType,
            PurchaseCarUpgradeButton.CAR_STATS_TYPE _carUpgradeType, BaseWeapon.WEAPON _weaponType,
            PopUpWindowModel.WEAPON_UPGRADE_TYPE _weaponUpgradeType, PopUpWindowModel.PURCHASE_TYPE _purchaseType,
            object _price, string _message = "empty message")
        {
            model.popUpType = PopUpWindowModel.POP_UP_TYPE.CONFIRMATION;
            model.itemType = _itemType;
            model.carType = _carType;
            model.carUpgradeType = _carUpgradeType;
            model.weaponUpgradeType = _weaponUpgradeType;
            model.purchaseType = _purchaseType;
            messageText.text = _message;
            model.price = _price;
            // _price must not be null, or ToString throws.
            valueText.text = _price.ToString();
            valueText.gameObject.SetActive(true);

            okButton.gameObject.SetActive(true);
            buyCoinsButton.gameObject.SetActive(false);
            cancelButton.gameObject.SetActive(true);

            // AddComponent attaches a new handler on every call, carrying the current model.price.
            okButton.gameObject.AddComponent<PopUpWindowButton>().initButton(PopUpWindowButton.BUTTON_TYPE.OK,
                gameObject, PopUpWindowModel.POP_UP_TYPE.CONFIRMATION, _itemType, _carType, _carUpgradeType,
                _weaponType, model.price, persistentData);
            cancelButton.gameObject.AddComponent<PopUpWindowButton>().initButton(PopUpWindowButton.BUTTON_TYPE.CANCEL,
                gameObject, PopUpWindowModel.POP_UP_TYPE.CONFIRMATION, _itemType, _carType, _carUpgradeType,
                _weaponType, model.price, persistentData);

        }

        /// <summary>
        /// Message variant. n == 1 shows cancel plus buy coins; any other n shows cancel alone.
        /// Both paths reset the model's item fields to NONE and attach handlers whose car, stat and
        /// weapon arguments the CANCEL and BUY_COINS click branches never read.
        /// </summary>
        public void initializeMessagePopUp(int n, string _message = "empty message")
        {
            if (n ==1)
            {
            model.popUpType = PopUpWindowModel.POP_UP_TYPE.MESSAGE;

            model.itemType = PopUpWindowModel.ITEM_TYPE.NONE;
            model.carUpgradeType = PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE;
            model.weaponUpgradeType = PopUpWindowModel.WEAPON_UPGRADE_TYPE.NONE;
            model.purchaseType = PopUpWindowModel.PURCHASE_TYPE.NONE;

            valueText.gameObject.SetActive(false);
            cancelButton.gameObject.SetActive(true);
            okButton.gameObject.SetActive(false);
                buyCoinsButton.gameObject.SetActive(true);

            // model.price is whatever an earlier initializer stored, or null on a fresh window;
            // CANCEL and BUY_COINS clicks do not read it.
            cancelButton.gameObject.AddComponent<PopUpWindowButton>().initButton(PopUpWindowButton.BUTTON_TYPE.CANCEL,
                gameObject, PopUpWindowModel.POP_UP_TYPE.MESSAGE, PopUpWindowModel.ITEM_TYPE.NONE, Car.CarData.CAR.JEEP,
                PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE, BaseWeapon.WEAPON.GATTLING_GUN, model.price,
                persistentData);

            buyCoinsButton.gameObject.AddComponent<PopUpWindowButton>().initButton(
                PopUpWindowButton.BUTTON_TYPE.BUY_COINS,
                gameObject, PopUpWindowModel.POP_UP_TYPE.MESSAGE, PopUpWindowModel.ITEM_TYPE.NONE,
                Car.CarData.CAR.JEEP, PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE,
                BaseWeapon.WEAPON.GATTLING_GUN,
                model.price,
                persistentData);

            messageText.text = _message;

        }
            else
             {
            model.popUpType = PopUpWindowModel.POP_UP_TYPE.MESSAGE;

            model.itemType = PopUpWindowModel.ITEM_TYPE.NONE;
                model.carUpgradeType = PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE;
            model.weaponUpgradeType = PopUpWindowModel.WEAPON_UPGRADE_TYPE.NONE;
            model.purchaseType = PopUpWindowModel.PURCHASE_TYPE.NONE;

            valueText.gameObject.SetActive(false);
            cancelButton.gameObject.SetActive(true);
            okButton.gameObject.SetActive(false);
            buyCoinsButton.gameObject.SetActive(false);

            cancelButton.gameObject.AddComponent<PopUpWindowButton>().initButton(PopUpWindowButton.BUTTON_TYPE.CANCEL,
                gameObject, PopUpWindowModel.POP_UP_TYPE.MESSAGE, PopUpWindowModel.ITEM_TYPE.NONE, Car.CarData.CAR.JEEP,
                    PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE, BaseWeapon.WEAPON.GATTLING_GUN, model.price,
                persistentData);
            messageText.text = _message;

        }

        }
    }
}
