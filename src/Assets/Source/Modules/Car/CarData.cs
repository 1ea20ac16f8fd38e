namespace Assets.Source.Modules.Car
{
    using System;

    /// <summary>
    /// A car prefab's type and its starting state: unlocked or not, and the upgrade levels
    /// (0 to 10) a fresh save gives it.
    /// </summary>
    [Serializable]
    public class CarData
    {
        // Same values as CarsDataUpgrades.CAR; the two are compared as ints.
        public enum CAR
        {
            RACER,
            VAN,
            JEEP,
            PICKUP
        }

        public CAR car;

        public bool isUnlocked;
        public int defaultArmorUpgrade;
        public int defaultTopSpeedUpgrade;
        public int defaultAccelUpgrade;
        public int defaultBrakingUpgrade;

        public bool getUnlockState()
        {
            return isUnlocked;
        }

        public int getDefaultArmorUpgrade()
        {
            return defaultArmorUpgrade;
        }

        public int getDefaultTopSpeedUpgrade()
        {
            return defaultTopSpeedUpgrade;
        }

        public int getDefaultAccelUpgrade()
        {
            return defaultAccelUpgrade;
        }

        public int getDefaultBrakingUpgrade()
        {
            return defaultBrakingUpgrade;
        }
    }
}
