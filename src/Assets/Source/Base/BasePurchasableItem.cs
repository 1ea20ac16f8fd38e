/*
 * Turns one PURCHASABLE_ITEM_TYPE into a shop tile. initAssets loads the GUI, price and
 * persistent-data assets from Resources, then updateEditor writes the matching sprite and price
 * into the tile. A click instantiates the shop pop-up prefab and sets it up either as the
 * not-enough-coins message or as the purchase of this tile's item, depending on the coin price
 * against the player's coins. The three switches must agree: a new coin-priced item needs a case
 * in updateEditor, getCoinsPrice and initPopUp, and a new money-priced pack needs one in
 * updateEditor and initPopUp.
 */
namespace Assets.Source.Base
{
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.HUD;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// A shop tile: shows its item's sprite and price, and a click opens the shop pop-up for the
    /// item, or the not-enough-coins message when a coin-priced item costs more than the player has.
    /// </summary>
    public class BasePurchasableItem : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Only the coin packs, the three cars and the flak, laser, rocket and missile-barrage
        /// weapons have cases below. Any other type leaves the tile's sprite and text unchanged,
        /// costs 0 coins, and opens a pop-up on which no init method is called.
        /// </summary>
        public enum PURCHASABLE_ITEM_TYPE
        {
            COINS_X,
            COINS_XX,
            COINS_XXX,
            STARS_X,
            STARS_XX,
            STARS_XXX,
            VAN,
            PICKUP,
            RACER,
            GATTLING_GUN,
            FLAK_GUN,
            LASER_GUN,
            ROCKET_LAUNCHER,
            CALTROP_DEPLOY,
            MINE_DEPLOY,
            MISSLE_BARRAGE,
            OIL_BARREL,
            PACKAGE_CAR_WEAPON,
            TOY_ROOM_LEVEL,
            KITCHEN_LEVEL,
            ATTIC_LEVEL,
            KITCHEN_AREA,
            ATTIC_ARREA
        }

        public PURCHASABLE_ITEM_TYPE purchasableItemType;

        [Header("TILE ELEMENTS")]
        public Image itemImage;
        public Text priceText;

        /// <summary>
        /// Filled by initAssets, which must run before updateEditor or a click, as both read these
        /// fields without a check.
        /// </summary>
        protected GlobalGUIAssets guiData;
        protected PurchaseDataAsset purchaseData;
        protected PersistentDataAssets persistentData;

        //-------------------------------------------------------------------------------------------
        public void initAssets()
        {
            // Resources.Load with as gives null when the asset is missing or of another type.
            guiData = Resources.Load("DataObjects/GlobalGUIAsset") as GlobalGUIAssets;
            purchaseData = Resources.Load("DataObjects/PurchaseDataAsset") as PurchaseDataAsset;
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
        }

        /// <summary>
        /// Coin packs show their money price, the other items their price in coins. Types the shop
        /// does not sell leave the tile as it is.
        /// </summary>
        public void updateEditor()
        {
            // The coin packs are listed here even though getCoinsPrice gives them 0, so their
            // tiles still show their own pack price.
            switch (purchasableItemType)
            {
                case PURCHASABLE_ITEM_TYPE.COINS_X:
                    showItem(guiData.coinsPack1Sprite, purchaseData.coinsPack1Price);
                    break;
                case PURCHASABLE_ITEM_TYPE.COINS_XX:
                    showItem(guiData.coinsPack2Sprite, purchaseData.coinsPack2Price);
                    break;
                case PURCHASABLE_ITEM_TYPE.COINS_XXX:
                    showItem(guiData.coinsPack3Sprite, purchaseData.coinsPack3Price);
                    break;
                case PURCHASABLE_ITEM_TYPE.VAN:
                    showItem(guiData.vanSprite, purchaseData.vanPrice);
                    break;
                case PURCHASABLE_ITEM_TYPE.PICKUP:
                    showItem(guiData.pickupSprite, purchaseData.pickupPrice);
                    break;
                case PURCHASABLE_ITEM_TYPE.RACER:
                    showItem(guiData.racerSprite, purchaseData.racerPrice);
                    break;
                case PURCHASABLE_ITEM_TYPE.FLAK_GUN:
                    showItem(guiData.flakGunSprite, purchaseData.flakGunPrice);
                    break;
                case PURCHASABLE_ITEM_TYPE.LASER_GUN:
                    showItem(guiData.laserGunSprite, purchaseData.laserGunPrice);
                    break;
                case PURCHASABLE_ITEM_TYPE.ROCKET_LAUNCHER:
                    showItem(guiData.rocketLauncherSprite, purchaseData.rocketLauncherPrice);
                    break;
                case PURCHASABLE_ITEM_TYPE.MISSLE_BARRAGE:
                    showItem(guiData.missileBarrageSprite, purchaseData.missileBarragePrice);
                    break;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The pop-up is created at the tile's world position, and SetParent below keeps that
            // position because it keeps world positions by default.
            GameObject _window = Instantiate(guiData.popUpWindowShop, transform.position, Quaternion.identity) as GameObject;
            PopUpWindow _popUp = _window.GetComponent<PopUpWindow>();

            // Coin packs cost 0 coins here, so they reach initPopUp unless the coin count is
            // negative. Example: a van priced 500 with 300 coins shows the message; with exactly
            // 500 coins, 500 > 500 is false and the purchase pop-up opens.
            if (getCoinsPrice() > persistentData.getCoinsAmount())
            {
                _popUp.initPopUpMessage();
            }
            else
            {
                initPopUp(_popUp);
            }

            // Reparenting to the tile's top-level object makes the pop-up a sibling branch of the
            // tile rather than its child.
            _window.transform.SetParent(transform.root);
        }

        //-------------------------------------------------------------------------------------------
        private void showItem(Sprite _sprite, float _price)
        {
            itemImage.sprite = _sprite;
            // The price goes through float.ToString, so 500 shows as "500" and a fraction keeps
            // its decimals in the current culture's format.
            priceText.text = _price.ToString();
        }

        /// <summary>
        /// The price in coins; coin packs are paid with money and cost no coins.
        /// </summary>
        private int getCoinsPrice()
        {
            // Coin-priced types only; each case returns the same purchaseData field that
            // updateEditor shows for that type.
            switch (purchasableItemType)
            {
                case PURCHASABLE_ITEM_TYPE.VAN:
                    return purchaseData.vanPrice;
                case PURCHASABLE_ITEM_TYPE.PICKUP:
                    return purchaseData.pickupPrice;
                case PURCHASABLE_ITEM_TYPE.RACER:
                    return purchaseData.racerPrice;
                case PURCHASABLE_ITEM_TYPE.FLAK_GUN:
                    return purchaseData.flakGunPrice;
                case PURCHASABLE_ITEM_TYPE.LASER_GUN:
                    return purchaseData.laserGunPrice;
                case PURCHASABLE_ITEM_TYPE.ROCKET_LAUNCHER:
                    return purchaseData.rocketLauncherPrice;
                case PURCHASABLE_ITEM_TYPE.MISSLE_BARRAGE:
                    return purchaseData.missileBarragePrice;
            }
            // Coin packs and types the shop does not sell fall through to 0, which never exceeds a
            // non-negative coin count.
            return 0;
        }

        private void initPopUp(PopUpWindow _popUp)
        {
            // Each sold type has its own init method on the pop-up; a type without a case leaves
            // the pop-up as the prefab made it.
            switch (purchasableItemType)
            {
                case PURCHASABLE_ITEM_TYPE.COINS_X:
                    _popUp.initPopUpCoinsPack1();
                    break;
                case PURCHASABLE_ITEM_TYPE.COINS_XX:
                    _popUp.initPopUpCoinsPack2();
                    break;
                case PURCHASABLE_ITEM_TYPE.COINS_XXX:
                    _popUp.initPopUpCoinsPack3();
                    break;
                case PURCHASABLE_ITEM_TYPE.VAN:
                    _popUp.initPopUpCarVan();
                    break;
                case PURCHASABLE_ITEM_TYPE.PICKUP:
                    _popUp.initPopUpCarPickUp();
                    break;
                case PURCHASABLE_ITEM_TYPE.RACER:
                    _popUp.initPopUpCarRacer();
                    break;
                case PURCHASABLE_ITEM_TYPE.FLAK_GUN:
                    _popUp.initPopUpWeaponFG();
                    break;
                case PURCHASABLE_ITEM_TYPE.LASER_GUN:
                    _popUp.initPopUpWeaponLG();
                    break;
                case PURCHASABLE_ITEM_TYPE.ROCKET_LAUNCHER:
                    _popUp.initPopUpWeaponRL();
                    break;
                case PURCHASABLE_ITEM_TYPE.MISSLE_BARRAGE:
                    _popUp.initPopUpWeaponMB();
                    break;
            }
        }
    }
}
