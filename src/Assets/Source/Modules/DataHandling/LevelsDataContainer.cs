/*
 * Serializable pair of level save values: overall game progress and current level.
 */
using System;

namespace Assets.Source.Modules.DataHandling
{
    [Serializable]
    public class LevelsDataContainer
    {
        public int gameProgress;
        public int currentLevel;
    }
}
