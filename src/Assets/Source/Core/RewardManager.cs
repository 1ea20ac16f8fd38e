/*
 * Pays out coins at the end of a race. While enabled, it subscribes to RacingInfo's
 * destroyed-others and finish events, and the handler adds kill score plus one, the armor score
 * and the fixed level reward to the persistent coin total, once per instance. When the PlayerPrefs
 * key "tutorial" is 1, a no-op handler is subscribed instead, so tutorial races pay nothing.
 * addInGameScore adds coins directly, and addDoubledReward pays again from the kill score kept by
 * the first payout.
 */
namespace Assets.Source.Core
{   
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.RacingSystem;
    using UnityEngine;

    public class RewardManager : MonoBehaviour
    {
        public static RewardManager instance;

        // level cash reward
        public int levelReward = 500;

        private PersistentDataAssets persistentData;

        private bool isRewardAdded;
        private int scoreKill;
        private int _scoreArmor;

        public void OnEnable()
        {
            // OnDisable picks the handler to remove by re-reading this flag, so it removes the
            // subscribed one only if the flag has not changed in between.
            if (PlayerPrefs.GetInt("tutorial") == 1)
            {
                RacingInfo.onDestroyedOthersSendRef += dummyFunction; ;
                RacingInfo.onFinishSendRef += dummyFunction; ;               
            }
            else
            {
                RacingInfo.onDestroyedOthersSendRef += addAfterGameReward;
                RacingInfo.onFinishSendRef += addAfterGameReward;
            }

            
        }      

        public void OnDisable()
        {
            if (PlayerPrefs.GetInt("tutorial") == 1)
            {
                RacingInfo.onDestroyedOthersSendRef -= dummyFunction; ;
                RacingInfo.onFinishSendRef -= dummyFunction; ;
            }
            else
            {
                RacingInfo.onDestroyedOthersSendRef -= addAfterGameReward;
                RacingInfo.onFinishSendRef -= addAfterGameReward;
            }            
        }
        
        public void Awake()
        {
            instance = this;
            initAssets();
        }
     
        public void Update()
        {
            initRefs();
        }

        private void initAssets()
        {
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
        }

        private void initRefs()
        {
        }

        public void addInGameScore(int _amount)
        {
            persistentData.addCoins(_amount);          
        }

        // this function calls once, we use isRewardAdded flag

        public void addAfterGameReward(int _scoreKill, int _scoreArmor)
        {           
            // isRewardAdded is never reset in this class, so whichever event fires first pays and
            // later calls are ignored. For example, kill 3, armor 20 and levelReward 500:
            // scoreKill becomes 4 and 524 coins are added.
            if (isRewardAdded == false)
            {
                isRewardAdded = true;

                scoreKill = _scoreKill;
                _scoreArmor = _scoreArmor;

                scoreKill += 1;

                int levelRewardVal = levelReward;
                int totalScore = scoreKill + _scoreArmor + levelRewardVal;
                persistentData.addCoins(totalScore);
            }
        }

        // dummy function to skip killScore and finishScore calls
        public void dummyFunction(int x, int y)
        {

        }

        public void addDoubledReward(int _scoreKill, int _scoreArmor)
        {
            // Uses the scoreKill field saved by addAfterGameReward, which already includes the +1,
            // rather than the _scoreKill argument; before any payout that field is 0.
            int totalScore = _scoreArmor + scoreKill + levelReward;
            persistentData.addCoins(totalScore);
            Debug.Log("<color=orange>Added reward second time</color>");
        }


        // GET-s

        public int getLevelReward()
        {
            return levelReward;
        }
    }   
}
