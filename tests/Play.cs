/*
 * Test helper: starts the game through the host with a fresh save file and plays commands.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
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

        /// <summary>A new game at a level and stage progress, through the character shop, into the town.</summary>
        public static void ToTown(int level = 1, int passBig = 1, int passLittle = 0)
        {
            NewGame();
            PlayerPrefs.SetInt("PassBigLevel", passBig);
            PlayerPrefs.SetInt("PassLittleLevel", passLittle);
            Do("click StartButton", "frames 2");
            if (level > 1) Player.C_property.Level = level;
            Do("click SelectButton", "frames 3");
        }

        /// <summary>From the town into a stage, chapter and stage counted from 1.</summary>
        public static void ToStage(int chapter = 1, int stage = 1)
        {
            Do("click Chapter" + chapter, "click Stage" + stage, "click Fight", "frames 3");
        }

        public static CharacterProperty Player { get { return Get<CharacterProperty>("_InitCharacter"); } }

        public static CharacterKnapsack Bag { get { return Get<CharacterKnapsack>("_InitCharacter"); } }

        public static CharacterControl Fighter { get { return Get<CharacterControl>("CharacterControl"); } }

        public static bool DropsLeft()
        {
            return Engine.SceneObjects.Any(go => go.activeInHierarchy && go.GetComponent<DropGoods>() != null);
        }

        public static GameObject[] Monsters()
        {
            return GameObject.FindGameObjectsWithTag("EnemyTag").Concat(GameObject.FindGameObjectsWithTag("BossTag"))
                .Where(e => !e.GetComponent<EnemyAI>().Death).ToArray();
        }

        /// <summary>
        /// Plays as a player until done: steers the joystick to the nearest living monster until it dies (else a drop
        /// close by, else to the right) and attacks once it is in reach, facing it.
        /// </summary>
        public static void Fight(Func<bool> done, int steps = 2000)
        {
            GameObject target = null;
            for (int i = 0; i < steps && !done() && !Fighter.Death; i++)
            {
                Vector3 me = Fighter.AtCharacterPrefab.transform.position;
                GameObject[] alive = Monsters();
                if (!alive.Contains(target)) target = alive.OrderBy(e => Mathf.Abs(e.transform.position.x - me.x)).FirstOrDefault();
                Vector3 to = target != null ? target.transform.position : me + new Vector3(3f, 0, 0);
                if (target == null)
                    foreach (GameObject go in Engine.SceneObjects)
                        if (go.activeInHierarchy && go.GetComponent<DropGoods>() != null && Mathf.Abs(go.transform.position.x - me.x) < 3f) to = go.transform.position;
                float dx = to.x + (target == null ? 0f : to.x > me.x ? -0.5f : 0.5f) - me.x, dy = to.y - me.y;
                if (target != null && (Mathf.Abs(dx) < 0.25f || Mathf.Abs(to.x - me.x) < 0.25f) && Mathf.Abs(dy) < 0.15f)
                {
                    Do("release", "frames 1");
                    if (to.x > me.x != Fighter.AtCharacterPrefab.transform.rotation.y > 0) Do(to.x > me.x ? "touch 340 160" : "touch 140 160", "frames 1", "release");
                    Do("click CharacterControl AttackTrueUI", "frames 1", "click CharacterControl AttackFalseUI", "frames 16");
                }
                else Do("touch " + (240 + (Mathf.Abs(dx) < 0.1f ? 0 : Math.Sign(dx) * 100)) + " " + (160 + (Mathf.Abs(dy) < 0.07f ? 0 : Math.Sign(dy) * 100)), "frames 2");
            }
            Do("release");
        }

        /// <summary>Puts a small dragon of level 1 at a place and has it die there, as a kill does.</summary>
        public static void Kill(Vector3 at, float scale, bool boss)
        {
            GameObject monster = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Enemy/MicroMonsters/MicroMonsters0"));
            monster.name = "小飞龙";
            monster.transform.position = at;
            monster.transform.localScale = Vector3.one * scale;
            monster.GetComponent<EnemyProperty>().InitProperty(1, 1, 1, 1, boss, ScreenRankEnum.Common);
            Do("frames 1");
            monster.GetComponent<EnemyAttackControl>().Death();
        }

        /// <summary>Runs an action under a culture that writes decimals with a comma, as on many devices.</summary>
        public static void WithDecimalComma(Action action)
        {
            CultureInfo was = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = comma;
            try { action(); }
            finally { CultureInfo.CurrentCulture = was; }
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
