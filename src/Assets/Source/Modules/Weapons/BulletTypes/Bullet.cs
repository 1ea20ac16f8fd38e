namespace Assets.Source.Modules.Weapons.BulletTypes
{
    using Assets.Source.Modules.Player;
    using UnityEngine;

    /// <summary>
    /// The damage a projectile carries: the guns' particle projectiles, dropped caltrops and mines.
    /// A car hit by particles gets OnParticleCollision from the engine with this object; an object
    /// that collides with a car hands itself to the car's IDamagable.
    /// </summary>
    public class Bullet : MonoBehaviour, IBullet
    {
        /// <summary>
        /// The shooter's car; its hits on its own car count for nothing.
        /// </summary>
        public Transform owner;
        public int baseDamage = 10;

        private int damage;
        private int upgrade;
        private float impactPower;
        private Vector3 impactDirection;

        public void setDamage(int _amount)
        {
            damage = _amount;
        }

        public int getDamage()
        {
            return damage;
        }

        public void setImpactPower(float _amount)
        {
            impactPower = _amount;
        }

        public float getImpactPower()
        {
            return impactPower;
        }

        public void setImpactDirectionVector(Vector3 _source)
        {
            impactDirection = _source;
        }

        public Vector3 getImpactDirectionVector()
        {
            return impactDirection;
        }

        /// <summary>
        /// The damage is the base damage times the weapon's upgrade level.
        /// </summary>
        public void setCombinedDamage(int _upgrade)
        {
            upgrade = _upgrade;
            setUpdatedDamage();
        }

        public int setUpdatedDamage()
        {
            damage = baseDamage * upgrade;
            return damage;
        }

        public void OnCollisionEnter(Collision _col)
        {
            IDamagable target = _col.gameObject.transform.root.GetComponent(typeof(IDamagable)) as IDamagable;
            if(target != null)
            {
                target.OnParticleCollision(gameObject);
            }
        }
    }
}
