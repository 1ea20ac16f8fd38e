/*
 * Creates the current level's spawn container. It clones the prefab returned by
 * LevelsDataAsset.getCurrentSpawns at that prefab's own position and rotation, parents the clone
 * under this object and caches its SpawnContianer for getCurrentSpawns.
 */
namespace Assets.Source.Core
{
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.Spawning;
    using UnityEngine;

    public class SpawnsManager : MonoBehaviour
    {
        public static SpawnsManager instance;

        public SpawnContianer currentSpawns;

        private LevelsDataAsset levelsData;

        public void Awake()
        {
            instance = this;

            levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;

            // Done in Awake so the clone exists before RacingManager reads it in Start.
            createSpawns();
        }

        public void createSpawns()
        {
            GameObject spawns;

            spawns = Instantiate(levelsData.getCurrentSpawns().gameObject, levelsData.getCurrentSpawns().transform.position, levelsData.getCurrentSpawns().transform.rotation) as GameObject;
            spawns.transform.parent = this.transform;

            currentSpawns = spawns.GetComponent<SpawnContianer>();
        }

        public SpawnContianer getCurrentSpawns()
        {
            return currentSpawns;
        }
    }
}
