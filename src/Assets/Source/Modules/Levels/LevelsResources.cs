namespace Assets.Source.Modules.Levels
{
    using Assets.Source.Core;
    using Assets.Source.Modules.Spawning;
    using System;
    using UnityEngine;

    /// <summary>
    /// The prefabs the levels are built from. Rooms are indexed by AreaItemButton.AREA (toy room,
    /// kitchen, attic); paths, spawns, minimaps and borders by Level.ROUTE (short, mid, long).
    /// </summary>
    [Serializable]
    public class LevelsResources
    {
        public GameObject[] rooms;
        public WaypointPath[] paths;
        public SpawnContianer[] spawns;
        public GameObject[] miniMaps;
        public GameObject[] trackBorders;
    }
}
