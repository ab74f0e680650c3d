/*
 * Test helper: starts the game through the host with a fresh save file and plays commands.
 */
using System.IO;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    static class Play
    {
        public static string Prefs;

        public static void NewGame(string prefs = null)
        {
            Prefs = prefs ?? Path.GetTempFileName();
            if (prefs == null) File.Delete(Prefs);
            Program.Start(Prefs);
            UnityEngine.Random.InitState(7);
        }

        public static string Do(params string[] commands)
        {
            string output = "";
            foreach (string c in commands) output += Commands.Run(c);
            return output;
        }

        /// <summary>A new game, through the character shop, into the town.</summary>
        public static void ToTown()
        {
            NewGame();
            Do("click StartButton OpenScene ShopCharacter", "frames 2", "click OKButton OpenScene GamePrepare", "frames 3");
        }

        /// <summary>From the town into stage 1-1.</summary>
        public static void ToStage()
        {
            ToTown();
            Do("click Map OnClickBigLevelA", "click Map OnClickLittleLevelA", "click Map LoadLevel", "frames 3");
        }

        public static T Get<T>(string name) where T : Component
        {
            return Commands.Find(name).GetComponent<T>();
        }

        public static string Label(string path)
        {
            foreach (string line in Commands.Screen().Split('\n'))
                if (line.StartsWith(path + ": ")) return line.Substring(path.Length + 2);
            return null;
        }
    }
}
