/*
 * The start: plays Unity's part for the game's scripts. Builds the scenes, loads Start, then reads
 * a player's commands from standard input until quit or the end of input.
 */
using System;
using System.Globalization;

namespace GameHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefs = "player.prefs";
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--prefs") prefs = args[i + 1];
            Start(prefs);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string output = Commands.Run(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            return 0;
        }

        /// <summary>Opens the save file, registers the scenes and prefabs, and loads the first scene.</summary>
        public static void Start(string prefsFile)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            UnityEngine.Engine.Reset();
            Messenger.Cleanup();
            UnityEngine.PlayerPrefs.Open(prefsFile);
            Prefabs.Register();
            Scenes.Register();
            UnityEngine.Engine.LoadScene("Start");
        }
    }
}
