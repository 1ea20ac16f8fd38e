/*
 * A ScriptableObject that collects sprite and prefab references for menus, the in-game HUD, shop
 * items (cars, coin and star packs, weapons, packages) and race messages, all assigned in the
 * Inspector. It implements IData, but initData is empty, so nothing is built or checked at
 * startup. Callers read the public fields directly, and any field left unassigned stays null.
 */
using Assets.Source.Core;
using UnityEngine;

namespace Assets.Source.Modules.AssetsHandling
{
    [System.Serializable]
    public class GlobalGUIAssets : ScriptableObject, IData
    {
        [Header("MENU USER INTERFACE ELEMENTS")]
        public Sprite menuButtonSprite;
        public Sprite menuNavButtonSprite;
        public Sprite menuActionButtonSprite;
        public Sprite menuButtonsAreaSprite;
        /// <summary>
        /// These two fields are GameObject references, not sprites, so callers presumably
        /// instantiate them as pop-up windows.
        /// </summary>
        public GameObject popUpWindow;
        public GameObject popUpWindowShop;

        /// <summary>
        /// Both stacked headers are drawn above gattlingGunSprite, in the order they are declared.
        /// </summary>
        [Header("Weapons Sprites")]
        [Header("GAME USER INTERFACE ELEMENTS")]
        [Space(5)]
        public Sprite gattlingGunSprite;

        [Header("Weapons Data Sprites")]
        [Space(5)]
        public Sprite ammoAmount;

        [Header("CARS Sprites")]
        [Space(5)]
        public Sprite vanSprite;
        public Sprite pickupSprite;
        public Sprite racerSprite;

        [Header("COINS Sprites")]
        public Sprite coinsPack1Sprite;
        public Sprite coinsPack2Sprite;
        public Sprite coinsPack3Sprite;

        [Header("STARS Sprites")]
        public Sprite starsPack1Sprite;
        public Sprite starsPack2Sprite;
        public Sprite starsPack3Sprite;

        [Header("WEAPONS Sprites")]
        public Sprite flakGunSprite;
        public Sprite laserGunSprite;
        public Sprite rocketLauncherSprite;
        public Sprite mineDeploySprite;
        public Sprite missileBarrageSprite;

        [Header("PACKAGES Sprites")]
        public Sprite package1Sprite;
        public Sprite package2Sprite;
        public Sprite package3Sprite;

        [Header("RACE Sprites")]
        public Sprite wrongWaySprite;

        /// <summary>
        /// This body is empty; it only meets the IData contract.
        /// </summary>
        public void initData()
        {

        }
    }
}
