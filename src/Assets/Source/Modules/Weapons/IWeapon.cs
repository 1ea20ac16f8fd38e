/*
 * Weapon contract for shooting with a fire flag and particle projectile, view setup and sync, and
 * an AI fire flag.
 */
using UnityEngine;

namespace Assets.Source.Modules.Weapons
{
    public interface IWeapon
    {
        void shoot( bool _fire, ParticleSystem _projectile );
        void syncView();
        void initView();
        
        bool getAiFire();
        /// <summary>
        /// Calling setAiFire with no argument passes false.
        /// </summary>
        void setAiFire( bool _val = false );
    }
}
