/*
 * Keeps the list of Level entries, the index of the selected level and the player's overall
 * progress. The getCurrent methods forward to levels[currentLevel], and return null or a fixed
 * fallback value when the list is empty. Only gameProgress is persisted, to LevelsProgress.dat
 * under Application.persistentDataPath through DataSerializer; loading leaves currentLevel at
 * whatever value the asset already holds. initData loads the file, and if reading throws for any
 * reason, it writes a fresh zeroed file and reads that back. unlockLevel and unlockArea change
 * progress and then save through DataManager.instance.saveAll.
 */
using Assets.Source.Core;
using Assets.Source.Modules.DataHandling;
using Assets.Source.Modules.HUD;
using Assets.Source.Modules.Levels;
using Assets.Source.Modules.Spawning;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.Modules.AssetsHandling
{
    public class LevelsDataAsset : ScriptableObject, IData, ISave
    {
        [Header("Game progress")]
        public int gameProgress;
        public int currentLevel;

        [SerializeField]
        public LevelsResources levelsResources;

        [SerializeField]
        [Header("Levels Data")]
        public List<Level> levels = new List<Level>();

        /// <summary>
        /// Gives each Level a back-reference to this asset, then runs its editorUpdate so every
        /// entry refreshes against the shared data.
        /// </summary>
        public void updateLevelsData()
        {

            if (levels.Count > 0)
            {
                foreach (Level level in levels)
                {
                    // Fills the reference only when it is missing; a Level that already points at
                    // another asset keeps that reference.
                    if (level.levelsDataAsset == null)
                    {
                        level.levelsDataAsset = this;
                    }

                    level.editorUpdate();
                }
            }
        }

        public GameObject getCurrentRoom()
        {
            if(levels.Count > 0)
            {
                // The Count check only guards against an empty list. currentLevel must still lie
                // between 0 and Count-1, or the indexer throws ArgumentOutOfRangeException; the
                // getters below share this rule.
                return levels[currentLevel].getLevelRoom();
            }

            return null;
        }

        public WaypointPath getCurrentPath()
        {
            if (levels.Count > 0)
            {
                return levels[currentLevel].getPath();
            }

            return null;
        }

        public SpawnContianer getCurrentSpawns()
        {
            if (levels.Count > 0)
            {
                return levels[currentLevel].getSpawns();
            }

            return null;
        }

        public GameObject getCurrentMiniMap()
        {
            if (levels.Count > 0)
            {
                return levels[currentLevel].getMiniMap();
            }

            return null;
        }

        public GameObject getCurrentBorders()
        {
            if (levels.Count > 0)
            {
                return levels[currentLevel].getTrackBorder();
            }

            return null;
        }

        public uint getCurrentRacersCount()
        {
            if (levels.Count > 0)
            {
                return levels[currentLevel].getRacersCount();
            }
            else
            {
                Debug.Log("Levels list is empty");
                // With no levels, a race falls back to 3 racers, and the fallback is logged.
                return 3;
            }
        }

        public uint getCurrentLapsCount()
        {
            if (levels.Count > 0)
            {
                return levels[currentLevel].getLapsCount();
            }
            else
            {
                Debug.Log("Levels list is empty");
                return 1;
            }
        }

        public uint getCurrentPlayerStartRank()
        {
            if (levels.Count > 0)
            {
                return levels[currentLevel].getPLayerStartRan();
            }

            // Unlike the racer and lap getters, this fallback is returned without a log entry.
            return 2;
        }

        public int getCurrentAiMaxArmor()
        {
            if (levels.Count > 0)
            {
                return levels[currentLevel].getAiMaxArmor();
            }
            return 123;
        }

        public void initData()
        {
           
            // Loading is the only setup step; the Level list itself comes from the serialized
            // asset.
            loadData();
        }

        public void addLevel()
        {

        }

        public void removeLevel(Level _levelToRemove)
        {

        }

        public int getCurrentLevel()
        {
            return currentLevel;
        }

        public void setCurrentLevel(int _val)
        {
            currentLevel = _val;
        }

        /// <summary>
        /// Increments without comparing against levels.Count, so the caller must keep the index
        /// inside the list before the getters run.
        /// </summary>
        public void addCurrentLevel()
        {
            currentLevel += 1;
        }

        public int getGameProgress()
        {
            return gameProgress;
        }

        public void setGameProgress(int _val)
        {
            gameProgress = _val;
        }

       public void addGameProgress()
        {
            gameProgress += 1;
        }

        /// <summary>
        /// Returns progress as a percentage of the level count. For example, gameProgress 3 with 12
        /// levels gives 3/12*100 = 25. With an empty list, the float division gives Infinity, or
        /// NaN when progress is also 0.
        /// </summary>
        public float claculateNiceProgress()
        {
            float progress = gameProgress;
            float levelsCount = levels.Count;

            double result = ((double)progress / levelsCount)*100;

            return (float)result;
        }

        /// <summary>
        /// Uses the same index for both progress and the selected level, then saves everything at
        /// once so the file matches the new state.
        /// </summary>
        public void unlockLevel(int _levelIndex)
        {
            setGameProgress(_levelIndex);
            setCurrentLevel(_levelIndex);
            DataManager.instance.saveAll();
        }

        public void unlockArea(AreaItemButton.AREA area)
        {
            // An area other than KITCHEN or ATTIC leaves progress unchanged, but saveAll still
            // runs.
            switch(area)
            {
                case AreaItemButton.AREA.KITCHEN:
                    {
                        setGameProgress(7);
                    }
                    break;

                case AreaItemButton.AREA.ATTIC:
                    {
                        setGameProgress(11);
                    }
                    break;
            }
            DataManager.instance.saveAll();
        }

        public void saveData()
        {
            // Only gameProgress is copied; the container's currentLevel is not set here.
            Assets.Source.Modules.DataHandling.LevelsDataContainer dataContainer = new Assets.Source.Modules.DataHandling.LevelsDataContainer();
            dataContainer.gameProgress = gameProgress;

            string fileName = "/LevelsProgress.dat";
            string path = Application.persistentDataPath;
            string directory = path + fileName;
            // Overwrites any existing file at that path.
            DataSerializer.WriteToBinaryFile(directory, dataContainer);
            Debug.Log("SAVED: Levels Data.");
        }

        public void loadGameProgress()
        {
            string fileName = "/LevelsProgress.dat";
            string path = Application.persistentDataPath;
            string directory = path + fileName;
            // Any exception from the read, such as a missing file, passes up to loadData, which
            // then creates the file.
            LevelsDataContainer loadedData = DataSerializer.ReadFromBinaryFile<LevelsDataContainer>(directory);

            // Only progress is restored; currentLevel keeps its value from the asset.
            gameProgress = loadedData.gameProgress;
        }

        /// <summary>
        /// Writes a zeroed container and then reloads it, so gameProgress returns to 0 through the
        /// same read path used at startup.
        /// </summary>
        public void createSaveFile()
        {
            Assets.Source.Modules.DataHandling.LevelsDataContainer dataContainer = new Assets.Source.Modules.DataHandling.LevelsDataContainer();
            dataContainer.gameProgress = 0;
            dataContainer.currentLevel = 0;

            string fileName = "/LevelsProgress.dat";
            string path = Application.persistentDataPath;
            string directory = path + fileName;
            DataSerializer.WriteToBinaryFile(directory, dataContainer);

            loadGameProgress();
        }

        public void loadData()
        {
            try
            {
                loadGameProgress();
                Debug.Log("LOADED: Levels Data.");
            }
            catch (Exception e)
            {
                // Any failure, not only a missing file, overwrites the save with zero progress.
                createSaveFile();
                Debug.Log("CREATED: Levels Data.");
            }
        }

        /// <summary>
        /// Writes whatever gameProgress currently holds, so values typed in the Inspector reach the
        /// file.
        /// </summary>
        public void saveManuallyEditorValues()
        {
            saveData();
        }

        /// <summary>
        /// Resets saved progress to 0 but leaves currentLevel and the Level list untouched.
        /// </summary>
        public void resetGameProgress()
        {
            createSaveFile();
        }
    }
}
