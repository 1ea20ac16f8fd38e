namespace Assets.Source.Core
{
    using Assets.Source.Modules.AssetsHandling;
    using UnityEngine;

    /// <summary>
    /// Builds the current level in the race scene and hands its settings to RacingManager.
    /// </summary>
    public class LevelsManager : MonoBehaviour
    {
        public static LevelsManager instance;

        private LevelsDataAsset levelsData;

        public void Awake()
        {
            // Set in Awake so RacingManager can read the level settings in its Start.
            instance = this;

            levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;

            placeLevelObject(levelsData.getCurrentRoom());
            placeLevelObject(levelsData.getCurrentMiniMap());
            placeLevelObject(levelsData.getCurrentBorders());
        }

        /// <summary>
        /// Scene copy of a level piece, placed where the source sits and kept under this manager,
        /// as WaypointsManager and SpawnsManager place the path and the spawns.
        /// </summary>
        private void placeLevelObject(GameObject _source)
        {
            GameObject levelObject = Instantiate(_source, _source.transform.position, _source.transform.rotation) as GameObject;
            levelObject.transform.parent = this.transform;
        }

        public int getRacersCount()
        {
            return (int)levelsData.getCurrentRacersCount();
        }

        public int getLapsCount()
        {
            return (int)levelsData.getCurrentLapsCount();
        }

        public int getPlayerStartRank()
        {
            return (int)levelsData.getCurrentPlayerStartRank();
        }
    }
}
