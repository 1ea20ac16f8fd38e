namespace Assets.Source.Core
{
    using UnityEngine;

    /// <summary>
    /// The track: its child transforms, in order, are the waypoints, and the last one leads back
    /// to the first. The first waypoint is the start and finish line.
    /// </summary>
    public class WaypointPath : MonoBehaviour
    {
        /// <summary>
        /// Wraps around, so -1 is the last waypoint and the count is the first again.
        /// </summary>
        public Transform getWaypoint(int _index)
        {
            int count = getWaypointsCount();
            return transform.GetChild(((_index % count) + count) % count);
        }

        public int getWaypointsCount()
        {
            return transform.childCount;
        }

        /// <summary>
        /// A waypoint is passed once the position lies beyond the line through it that crosses
        /// the track, the track's direction there being from the waypoint before to the one after.
        /// </summary>
        public bool isPassed(int _index, Vector3 _position)
        {
            Vector3 trackDirection = getWaypoint(_index + 1).position - getWaypoint(_index - 1).position;
            return Vector3.Dot(_position - getWaypoint(_index).position, trackDirection) > 0.0f;
        }
    }
}
