/*
 * Holds one car's unlock flag and four upgrade levels (armor, top speed, acceleration, braking) as
 * a serializable record that Unity can embed in other assets and show in the Inspector. Each add
 * method raises its level by one only while it is below 10. Repeated calls therefore stop at 10,
 * which matches the Inspector's 0–10 slider.
 */
using UnityEngine;

namespace Assets.Source.Modules.AssetsHandling
{
    [System.Serializable]
    public class CarsDataUpgrades
    {
        public enum CAR
        {
            RACER,
            VAN,
            JEEP,
            PICKUP
        }

        public CAR car;
        public bool isUnlocked;

        /// <summary>
        /// Range only limits the Inspector slider; code can still write any int through the set
        /// methods.
        /// </summary>
        [Range(0, 10)]
        public int carArmorUpgrade;

        [Range(0, 10)]
        public int carTopSpeedUpgrade;

        [Range(0, 10)]
        public int carAccelerationUpgrade;

        [Range(0, 10)]
        public int carBrakingUpgrade;

        public void setIsUnlocked(bool _val) { isUnlocked = _val; }
        public bool getIsUnlocked() { return isUnlocked; }

        /// <summary>
        /// Stores the value exactly as given, without the 0–10 limit that the add method keeps.
        /// </summary>
        public void setCarArmorUpgrade(int _val) { carArmorUpgrade = _val; }
        public int getCarArmorUpgrade() { return carArmorUpgrade; }
        /// <summary>
        /// At 9 a call gives 10; at 10 the call does nothing, so the level never passes the top of
        /// the slider range.
        /// </summary>
        public void addCarArmorUpgrade() { if (carArmorUpgrade < 10) { carArmorUpgrade++; } }

        public void setCarTopSpeedUpgrade(int _val) { carTopSpeedUpgrade = _val; }
        public int getCarTopSpeedUpgrade() { return carTopSpeedUpgrade; }
        public void addCarTopSpeedUpgrade() { if (carTopSpeedUpgrade < 10) { carTopSpeedUpgrade++; } }

        public void setCarAccelUpgrade(int _val) { carAccelerationUpgrade = _val; }
        public int getCarAccelUpgrade() { return carAccelerationUpgrade; }
        public void addCarAccelUpgrade() { if (carAccelerationUpgrade < 10) { carAccelerationUpgrade++; } }

        public void setCarBrakingUpgrade(int _val) { carBrakingUpgrade = _val; }
        public int getCarBrakingUpgrade() { return carBrakingUpgrade; }
        public void addCarBrakingUpgrade() { if (carBrakingUpgrade < 10) { carBrakingUpgrade++; } }
    }
}
