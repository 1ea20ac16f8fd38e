/*
 * Serializable weapon save record. Each of six weapons has an unlock flag and a single upgrade
 * level, unlike cars, which keep four separate upgrade stats.
 */
using System;

namespace Assets.Source.Modules.DataHandling
{
    [Serializable]
    public class WeaponsDataContainer
    {

        public bool GattlingGun_isUnlocked;
        public int GattlingGun_upgrade;

        public bool FlakGun_isUnlocked;
        public int FlakGun_upgrade;

        public bool LaserGun_isUnlocked;
        public int LaserGun_upgrade;

        public bool RocketLauncher_isUnlocked;
        public int RocketLauncher_upgrade;

        public bool MineDeploy_isUnlocked;
        public int MineDeploy_upgrade;

        public bool MissileBarrage_isUnlocked;
        public int MissileBarrage_upgrade;
    }
}
