/*
 * The host as a player meets it: the README's example, and mistakes that print a line while play goes on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class HostCommands
    {
        [Fact]
        public void TheReadmeExampleReachesTheStageAndShowsTheFightersHudMonstersAndCamera()
        {
            NewGame();
            // The README sits four folders above the build output. The first fenced block after
            // "For example" is run one line per command, and every "quit" line is left out.
            string readme = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "README.md"));
            string example = readme.Substring(readme.IndexOf("For example"));
            example = example.Substring(example.IndexOf("```\n") + 4);
            string screen = Do(example.Substring(0, example.IndexOf("```")).Split('\n').Where(l => l != "quit").ToArray());
            Assert.Equal("Level", Application.loadedLevelName);
            Assert.Contains("CharacterControl/HPLabel: 92/92", screen);
            Assert.Matches(@"CharacterPrefabModel: fighter at \([0-9.]+, -?[0-9.]+\) facing right", screen);
            Assert.Matches(@"MoveCamera: camera at \([1-9]", screen);
            Assert.Contains(": monster at (", screen);
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void AMistakePrintsALineAndPlayGoesOn()
        {
            NewGame();
            // Each mistake returns a single line of text instead of stopping play, and the game
            // goes on to accept the commands that follow.
            Assert.Equal("no active object NoSuchThing", Do("click StartButton CloseGamobject NoSuchThing"));
            Assert.Equal("refused: no button calls AddGold", Do("click _InitCharacter AddGold 500"));
            Do("click StartButton", "frames 1", "click SelectButton", "frames 1");
            Assert.StartsWith("error: NullReferenceException", Do("click Equip_Property_Panel FitOutIsPutEquip"));
            Do("click Chapter1", "click Stage1", "click Fight", "frames 2");
            // A command that works prints nothing. The skill costs 62 - 53 = 9 MP.
            Assert.Equal("", Do("click CharacterControl Skill1TrueUI", "frames 40"));
            Assert.Equal("53/62", Label("CharacterControl/MPLabel"));
        }
    }
}
