using System;
using System.IO;
using Example;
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
            Engine.Reset();
            GameSetup.setup();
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
        protected void restart()
        {
            Engine.Reset();
            GameSetup.setup();
        }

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
