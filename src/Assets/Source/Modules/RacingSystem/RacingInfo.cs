/*
 * initRacingInfo must run first: it splits the trackers into the player's, which is the one with a
 * CarController, and the opponents. Each updateRacingInfo then sorts the trackers, writes race and
 * finish ranks back into them, refreshes the HUD and tests the end conditions. The player's finish
 * rank, armor and control state decide the outcome. That outcome goes out through the static
 * events only once, because isRaceOver blocks repeats.
 */
namespace Assets.Source.Modules.RacingSystem
{
    using Assets.Source.Core;
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.Car;
    using Assets.Source.Modules.Player;
    using Assets.Source.Modules.RewardsSystem;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Ranks the racers every frame, shows the player's rank and lap on the HUD, gives finishers
    /// their finish ranks and ends the race once: the player finishing, the player destroyed, or
    /// every opponent destroyed. A won race on the furthest level reached unlocks the next one.
    /// </summary>
    public class RacingInfo : MonoBehaviour
    {
        /// <summary>
        /// Static, so listeners subscribe on the class rather than on a RacingInfo instance.
        /// </summary>
        public static event onFinish onFinishCompleted;
        public static event onFinish onFinishLost;
        public static event onDestroy onDestroyedPlayer;
        public static event onDestroy onDestroyedOthers;
        // carry the player's kill score and armor
        public static event onFinishSend onFinishSendRef;
        public static event onDestroySend onDestroyedOthersSendRef;

        private RacingTracker[] trackers;
        private int racersCount;

        /// <summary>
        /// With several CarController trackers the last one in the array wins; with none it stays
        /// null.
        /// </summary>
        private RacingTracker playerTracker;
        private List<RacingTracker> opponentTrackers = new List<RacingTracker>();

        /// <summary>
        /// The number of finish ranks handed out so far, so the next finisher gets finishedCount +
        /// 1.
        /// </summary>
        private int finishedCount;
        private bool isRaceOver;

        public void initRacingInfo(RacingTracker[] _trackers, int _count)
        {
            trackers = _trackers;
            racersCount = _count;

            foreach (RacingTracker tracker in trackers)
            {
                if (tracker.GetComponent<CarController>())
                {
                    playerTracker = tracker;
                }
                else
                {
                    opponentTrackers.Add(tracker);
                }
            }
        }

        public void updateRacingInfo()
        {
            // Cars are ordered by most laps, then the furthest waypoint, then the nearest to it.
            // At lap 1 and next waypoint 3, a car 5 units off ranks above one 12 units off, and
            // any car on lap 2 ranks above both. The LINQ sort is stable, so full ties keep the
            // trackers' array order.
            RacingTracker[] ranking = trackers
                .OrderByDescending(tracker => tracker.getCurrentLap())
                .ThenByDescending(tracker => tracker.getNextWaypoint())
                .ThenBy(tracker => tracker.getDistanceToClosestWp())
                .ToArray();

            int lapsAmount = RacingManager.instance.lapsAmount;

            for (int i = 0; i < ranking.Length; i++)
            {
                ranking[i].setRaceRank(i + 1);

                // Cars finishing in the same frame get their finish ranks in race order.
                if (ranking[i].getFinishRank() == 0 && ranking[i].getCurrentLap() >= lapsAmount)
                {
                    finishedCount++;
                    ranking[i].setFinishRank(finishedCount);
                }
            }

            HUDManager.instance.setRankText(playerTracker.getRaceRank(), racersCount);
            // currentLap counts finished laps, so + 1 shows the lap being driven; the cap keeps a
            // finished player at 3/3 rather than 4/3 in a three-lap race.
            HUDManager.instance.setLapText(Mathf.Min(playerTracker.getCurrentLap() + 1, lapsAmount), lapsAmount);

            // This runs after the finish ranks are set, so a player who finishes this frame ends
            // the race in the same frame.
            checkRaceEnd();
        }

        private void checkRaceEnd()
        {
            if (isRaceOver)
            {
                return;
            }

            // The checks exclude each other and go by priority: a finish wins over a destroyed
            // player, which wins over all opponents destroyed.
            if (playerTracker.getFinishRank() != 0)
            {
                endRace();

                if (playerTracker.getFinishRank() == 1)
                {
                    addGameProgress();
                    // An event with no listeners is null, so each is checked before it is raised;
                    // the score event goes out before the completion event.
                    if (onFinishSendRef != null)
                    {
                        onFinishSendRef(getPlayerKillScore(), getArmor(playerTracker));
                    }
                    if (onFinishCompleted != null)
                    {
                        onFinishCompleted();
                    }
                }
                else
                {
                    if (onFinishLost != null)
                    {
                        onFinishLost();
                    }
                }
            }
            else if (getArmor(playerTracker) <= 0)
            {
                endRace();

                if (onDestroyedPlayer != null)
                {
                    onDestroyedPlayer();
                }
            }
            else if (getControl(playerTracker).isControlable && opponentTrackers.Count > 0 && opponentTrackers.All(tracker => getArmor(tracker) <= 0))
            {
                // This is reached only while the player can be controlled. The Count check matters
                // because All on an empty list is true, which would end a race with no opponents
                // at once.
                endRace();
                addGameProgress();

                if (onDestroyedOthersSendRef != null)
                {
                    onDestroyedOthersSendRef(getPlayerKillScore(), getArmor(playerTracker));
                }
                if (onDestroyedOthers != null)
                {
                    onDestroyedOthers();
                }
            }
        }

        private void endRace()
        {
            isRaceOver = true;
            RacingManager.instance.setIsRace(false);
        }

        // Outside the tutorial; winning an earlier level again, or the last one, changes nothing.
        private void addGameProgress()
        {
            // PlayerPrefs.GetInt gives 0 for a missing key. With 5 levels, winning level 2 at
            // progress 2 raises progress to 3; winning level 1 then, or any level at progress 4,
            // leaves it unchanged.
            LevelsDataAsset levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;
            if (PlayerPrefs.GetInt("tutorial") == 0 && levelsData.getCurrentLevel() == levelsData.getGameProgress() && levelsData.getGameProgress() < levelsData.levels.Count - 1)
            {
                levelsData.addGameProgress();
            }
        }

        private IControlable getControl(RacingTracker _tracker)
        {
            return _tracker.GetComponent(typeof(IControlable)) as IControlable;
        }

        private int getArmor(RacingTracker _tracker)
        {
            return (_tracker.GetComponent(typeof(IPlayerData)) as IPlayerData).getArmor();
        }

        private int getPlayerKillScore()
        {
            return (playerTracker.GetComponent(typeof(ICountable)) as ICountable).getCurrentAttackScore();
        }
    }
}
