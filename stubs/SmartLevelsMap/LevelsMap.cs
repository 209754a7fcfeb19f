// Stand-in for the Smart Levels Map plug-in: the map's progress, the stars of each completed
// level, kept in memory (the game rebuilds it from its own saves each time).
using System.Collections.Generic;

namespace Assets.Plugins.SmartLevelsMap.Scripts
{
    public static class LevelsMap
    {
        /// <summary>Stars by level number, for each level completed.</summary>
        static readonly Dictionary<int, int> CompletedLevels = new Dictionary<int, int>();

        public static void ClearAllProgress() => CompletedLevels.Clear();

        public static void CompleteLevel(int number, int starsCount) => CompletedLevels[number] = starsCount;
    }
}
