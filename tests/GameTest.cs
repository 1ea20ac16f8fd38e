using System;
using System.IO;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using Example;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// the engine and the game hold static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test runs on a fresh engine with the example's assets and scenes, and saves into a
    /// fresh temporary folder.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataPath;

        protected GameTest()
        {
            dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
            restart();
        }

        public void Dispose()
        {
            Engine.Reset();
            if (Directory.Exists(dataPath))
            {
                Directory.Delete(dataPath, true);
            }
        }

        /// <summary>
        /// Restarts the game as a player would: everything gone but the saved files.
        /// </summary>
        protected static void restart()
        {
            Engine.Reset();
            // a static of the game, which a new program run starts at 0
            GUIManager.loadingType = 0;
            GameSetup.setup();
        }

        protected static T asset<T>(string _name) where T : UnityEngine.Object { return Resources.Load<T>("DataObjects/" + _name); }
        protected static PersistentDataAssets persistent() { return asset<PersistentDataAssets>("PersistentData"); }
        protected static LevelsDataAsset levels() { return asset<LevelsDataAsset>("LevelsDataAsset"); }
        protected static CarsDataAssets cars() { return asset<CarsDataAssets>("CarsDataAsset"); }
        protected static WeaponsAssets weapons() { return asset<WeaponsAssets>("WeaponsAssetsData"); }

        protected static void frames(int _count)
        {
            Engine.RunFrames(_count);
        }

        protected static void click(string _path)
        {
            Assert.True(Engine.Click(_path), "nothing to click at " + _path);
        }

        protected static string screen()
        {
            return Engine.Show();
        }
    }
}
