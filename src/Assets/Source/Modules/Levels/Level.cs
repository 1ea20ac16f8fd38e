/*
 * A serializable level entry that holds race settings set by hand and the scene pieces that
 * editorUpdate copies out of the asset's shared LevelsResources. The area picks the room and the
 * route picks everything else. The getters only hand the stored values back.
 */
namespace Assets.Source.Modules.Levels
{
    using Assets.Source.Core;
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.HUD;
    using Assets.Source.Modules.Spawning;
    using System;
    using UnityEngine;

    /// <summary>
    /// One level of LevelsDataAsset: its room and route, and the race settings.
    /// </summary>
    [Serializable]
    public class Level
    {
        /// <summary>
        /// Member order is the index into the route-keyed arrays of LevelsResources, so reordering
        /// the members changes which prefabs existing levels take.
        /// </summary>
        public enum ROUTE
        {
            SHORT,
            MID,
            LONG
        }

        /// <summary>
        /// editorUpdate reads its levelsResources, so it must be assigned before that runs.
        /// </summary>
        public LevelsDataAsset levelsDataAsset;

        public AreaItemButton.AREA area;
        public ROUTE route;

        public int lapsCount;
        public uint racersCount;
        public uint playerStartRank;
        public int aiMaxArmor;

        public GameObject levelRoom;
        public WaypointPath path;
        public SpawnContianer spawns;
        public GameObject miniMap;
        public GameObject trackBorder;

        /// <summary>
        /// Takes the level's pieces from the asset's resources by its area and route.
        /// </summary>
        public void editorUpdate()
        {
            LevelsResources resources = levelsDataAsset.levelsResources;

            levelRoom = resources.rooms[(int)area];
            // For example, route MID is 1 and takes paths[1], spawns[1], miniMaps[1] and
            // trackBorders[1]. Each array needs an entry for every route in use, or the indexing
            // throws.
            path = resources.paths[(int)route];
            spawns = resources.spawns[(int)route];
            miniMap = resources.miniMaps[(int)route];
            trackBorder = resources.trackBorders[(int)route];
        }

        public GameObject getLevelRoom()
        {
            return levelRoom;
        }

        public WaypointPath getPath()
        {
            return path;
        }

        public SpawnContianer getSpawns()
        {
            return spawns;
        }

        public GameObject getMiniMap()
        {
            return miniMap;
        }

        public GameObject getTrackBorder()
        {
            return trackBorder;
        }

        public uint getRacersCount()
        {
            return racersCount;
        }

        public uint getLapsCount()
        {
            return (uint)lapsCount;
        }

        public uint getPLayerStartRan()
        {
            return playerStartRank;
        }

        public int getAiMaxArmor()
        {
            return aiMaxArmor;
        }
    }
}
