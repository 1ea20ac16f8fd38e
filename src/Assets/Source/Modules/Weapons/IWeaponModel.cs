/*
 * Weapon model contract holding WeaponsAssets, with generic initialization and data sync from a
 * controller of any type.
 */
using UnityEngine;
using Assets.Source.Modules.AssetsHandling;

namespace Assets.Source.Modules.Weapons
{
    public interface IWeaponModel
    {
        WeaponsAssets weaponAssets { get; set; }

        void init<T>( T _controller );
        void syncData <T>( T _controller );
    }
}
