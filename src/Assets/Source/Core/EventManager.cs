namespace Assets.Source.Core
{
    using System;
    using Assets.Source.Base;
    using Assets.Source.Modules.Car;
    using Assets.Source.Modules.HUD;

    /// <summary>
    /// Purchase channels between the menu's pop-up buttons and the data assets. The buttons raise
    /// the Action delegates; the assets subscribe through the events, whose add and remove put the
    /// handlers on those same delegates, so a raised purchase reaches every subscribed asset.
    /// </summary>
    public static class EventManager
    {
        /// <summary>
        /// A car stat upgrade was bought: the car and the stat to raise by one level.
        /// </summary>
        public static Action<CarData.CAR, PurchaseCarUpgradeButton.CAR_STATS_TYPE> onPurchasedAction;

        /// <summary>
        /// A weapon upgrade was bought: the weapon to raise by one level.
        /// </summary>
        public static Action<BaseWeapon.WEAPON> onPurchasedWeaponUpgradeAction;

        public static event Action<CarData.CAR, PurchaseCarUpgradeButton.CAR_STATS_TYPE> onPurchasedStatsEvent
        {
            add { onPurchasedAction += value; }
            remove { onPurchasedAction -= value; }
        }

        public static event Action<BaseWeapon.WEAPON> onPurchasedWeaponUpgradeEvent
        {
            add { onPurchasedWeaponUpgradeAction += value; }
            remove { onPurchasedWeaponUpgradeAction -= value; }
        }

        /// <summary>
        /// A car was bought and is to be unlocked.
        /// </summary>
        public static event Action<CarData.CAR> onPurchasedCarEvent;

        /// <summary>
        /// A weapon was bought and is to be unlocked.
        /// </summary>
        public static event Action<BaseWeapon.WEAPON> onPurchasedWeaponEvent;
    }
}
