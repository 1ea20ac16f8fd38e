/*
 * Declares an int-points hit callback and a damage contract; OnParticleCollision matches Unity's
 * message signature, so a MonoBehaviour implementer receives it from the engine.
 */
using UnityEngine;

namespace Assets.Source.Modules.Player
{
    public delegate void onHit( int _points );
    public interface IDamagable
    {   
        void explode( GameObject _explosion );
        void smoke(ParticleSystem _smokeSource);
        void OnParticleCollision(GameObject bullet);
        int getArmor();
        int getMaxArmor();
    }
}
