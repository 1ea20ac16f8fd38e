/*
 * A ScriptableObject of shop prices, grouped by Inspector headers. Car, star, weapon and pack
 * prices are ints, while coin packs and levels use floats. The initializers are only defaults, and
 * values set on the asset in the Inspector replace them. initData is empty.
 */
using Assets.Source.Core;
using UnityEngine;

namespace Assets.Source.Modules.AssetsHandling
{
    public class PurchaseDataAsset : ScriptableObject, IData
    {
        [Header("CARS PRICES")]
        public int vanPrice = 1;
        public int pickupPrice = 2;
        public int racerPrice = 3;

        [Header("COINS PRICES")]
        public float coinsPack1Price = 1.99f;
        public float coinsPack2Price = 1.99f;
        public float coinsPack3Price = 1.99f;

        [Header("STARS PRICES")]
        public int starsPack1Price = 1;
        public int starsPack2Price = 1;
        public int starsPack3Price = 1;

        [Header("WEAPONS PRICES")]
        public int flakGunPrice = 1;
        public int laserGunPrice = 1;
        public int rocketLauncherPrice = 1;
        public int mineDeployPrice = 1;
        public int missileBarragePrice = 1;

        [Header("LEVELS PRICES")]
        public float toyRoomLevelPrice = 1000;

        public float kitchenLevelPrice = 2000;
        public float kitchenAreaPrice = 8000;
        public float atticLevelPrice = 3000;
        public float atticAreaPrice = 27000;

        public void initData()
        {
            
        }
    }
}
