/*
 * Bullet contract pairing setters and getters for integer damage, float impact power and an impact
 * direction vector; setUpdatedDamage returns an int.
 */
using UnityEngine;

namespace Assets.Source.Modules.Weapons.BulletTypes
{
    public interface IBullet
    {
        void setDamage( int _amount );
        void setImpactPower( float _amount );
        
        int getDamage();
        float getImpactPower();
        
        void setImpactDirectionVector( Vector3 _source );
        Vector3 getImpactDirectionVector();
        
        int setUpdatedDamage(); 
    }
}
