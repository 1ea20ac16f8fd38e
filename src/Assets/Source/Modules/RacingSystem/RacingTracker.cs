namespace Assets.Source.Modules.RacingSystem
{
    using Assets.Source.Core;
    using Assets.Source.Modules.Car;
    using UnityEngine;

    /// <summary>
    /// Follows its car along the race path: the next waypoint, the laps done and the distance to
    /// the next waypoint. RacingInfo gives it its race rank and, once it has done the race's laps,
    /// its finish rank.
    /// </summary>
    public class RacingTracker : MonoBehaviour, ITrackable
    {
        // 0 is the start line before the race; the waypoints count is the start line again, where
        // the lap ends. So laps, then this, then the distance order the cars.
        private int nextWaypoint;
        private int currentLap;
        private float distanceToNextWaypoint;

        private int raceRank;
        // 0 until the car finishes
        private int finishRank;

        private WaypointPath path;
        private IControlable control;

        public void Start()
        {
            path = RacingManager.instance.path;
            control = GetComponent(typeof(IControlable)) as IControlable;
        }

        public void Update()
        {
            if (path.isPassed(nextWaypoint, transform.position))
            {
                // Coming back past the first waypoint completes a lap.
                if (nextWaypoint == path.getWaypointsCount())
                {
                    currentLap++;
                    nextWaypoint = 1;
                }
                else
                {
                    nextWaypoint++;
                }
            }

            distanceToNextWaypoint = Vector3.Distance(transform.position, path.getWaypoint(nextWaypoint).position);
        }

        public int getNextWaypoint()
        {
            return nextWaypoint;
        }

        public int getRaceRank()
        {
            return raceRank;
        }

        public void setRaceRank(int _rank)
        {
            raceRank = _rank;
        }

        public int getFinishRank()
        {
            return finishRank;
        }

        public void setFinishRank(int _rank)
        {
            finishRank = _rank;
        }

        /// <summary>
        /// Laps done so far.
        /// </summary>
        public int getCurrentLap()
        {
            return currentLap;
        }

        public float getCurrentSpeed()
        {
            return control.getCurrentSpeed();
        }

        public float getDistanceToClosestWp()
        {
            return distanceToNextWaypoint;
        }
    }
}
