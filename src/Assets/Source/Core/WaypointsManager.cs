/*
 * Creates the current level's waypoint path. It clones the prefab from
 * LevelsDataAsset.getCurrentPath at that prefab's own pose, parents the clone under this object
 * and caches its WaypointPath for getCurrentPath.
 */
namespace Assets.Source.Core
{
    using Assets.Source.Modules.AssetsHandling;
    using UnityEngine;

    public class WaypointsManager : MonoBehaviour
    {
        public static WaypointsManager instance;
            
        public WaypointPath currentPath;

        private LevelsDataAsset levelsData;

        public void Awake()
        {
            instance = this;

            levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;

            // Done in Awake so the path exists before RacingManager reads it in Start.
            createPath();
        }

        public void createPath()
        {
            GameObject path;

            path = Instantiate(levelsData.getCurrentPath().gameObject, levelsData.getCurrentPath().transform.position, levelsData.getCurrentPath().transform.rotation) as GameObject;
            path.transform.parent = this.transform;

            currentPath = path.GetComponent<WaypointPath>();
        }

        public WaypointPath getCurrentPath()
        {
            return currentPath;
        }
    }
}
