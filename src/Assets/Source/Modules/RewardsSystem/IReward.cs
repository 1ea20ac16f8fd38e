/*
 * Contract to cache a player object and to send an integer reward.
 */
using UnityEngine;

namespace Assets.Source.Modules.RewardsSystem
{
    public interface IReward
    {   
        void cachePlayerObject();
        void sendReward( int _reward );
    }
}
