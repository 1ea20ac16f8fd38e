/*
 * Holds per-car save fields for four cars. Each car has an unlock flag and four upgrade levels:
 * armor, top speed, acceleration and braking. [Serializable] lets these plain public fields be
 * serialized as one object.
 */
using System;

namespace Assets.Source.Modules.DataHandling
{
    [Serializable]
    public class CarsDataContainer
    {
        /// <summary>
        /// Each car is a group of five fields sharing one name prefix, so adding a car means adding
        /// a full group.
        /// </summary>
        public bool Racer_isUnlocked;
        public int Racer_armorUpgrade;
        public int Racer_topSpeedUpgrade;
        public int Racer_accelUpgrade;
        public int Racer_brakingUpgrade;    

        public bool Van_isUnlocked;
        public int Van_armorUpgrade;
        public int Van_topSpeedUpgrade;
        public int Van_accelUpgrade;
        public int Van_brakingUpgrade;      

        public bool Jeep_isUnlocked;
        public int Jeep_armorUpgrade;
        public int Jeep_topSpeedUpgrade;
        public int Jeep_accelUpgrade;
        public int Jeep_brakingUpgrade; 

        public bool Pickup_isUnlocked;
        public int Pickup_armorUpgrade;
        public int Pickup_topSpeedUpgrade;
        public int Pickup_accelUpgrade;
        public int Pickup_brakingUpgrade;       
    }
}
