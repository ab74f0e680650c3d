/*
 * The battle jobs in stage 1-1, started as a player starts them through the host's scenes.
 */
using GameHost;
using UnityEngine;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class LevelJobs
    {
        static CharacterControl Fighter { get { return Get<CharacterControl>("CharacterControl"); } }

        [Fact]
        public void TheHudShowsHpMpLevelAndTheShortcutSkills()
        {
            ToStage();
            Assert.Equal("Level", Application.loadedLevelName);
            Assert.Equal("92/92", Label("CharacterControl/HPLabel"));
            Assert.Equal("62/62", Label("CharacterControl/MPLabel"));
            Assert.Equal("LV.1", Label("CharacterControl/LevelLabel"));
            Assert.Equal("[SJSWomanSkill1]", Label("CharacterControl/ShortcutsSkillIcon1"));
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void WalkingRightMovesTheFighterAndTheCameraAndBringsTheFirstMonsters()
        {
            ToStage();
            float x = Fighter.AtCharacterPrefab.transform.position.x;
            Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyTag"));
            Do("touch 340 165", "frames 150", "release");
            Assert.True(Fighter.AtCharacterPrefab.transform.position.x > x + 3f);
            Assert.True(Commands.Find("MoveCamera").transform.position.x > 0f);
            Assert.NotEmpty(GameObject.FindGameObjectsWithTag("EnemyTag"));
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void ASkillSpendsMpAndCoolsDown_APotionHealsAndIsUsedUp()
        {
            ToStage();
            Do("click CharacterControl Skill1TrueUI", "frames 40");
            Assert.Equal("53/62", Label("CharacterControl/MPLabel"));
            Assert.Contains("[", Label("CharacterControl/SkillCoolingShadeUI1"));
            Do("click CharacterControl Skill1TrueUI", "frames 5");
            Assert.Equal("53/62", Label("CharacterControl/MPLabel"));
            Get<CharacterKnapsack>("_InitCharacter").PropItem[0] = 1;
            Fighter.ReduceHP(60);
            Do("click CharacterControl HPRevocer", "frames 1");
            Assert.Equal(0, Get<CharacterKnapsack>("_InitCharacter").PropItem[0]);
            Assert.Equal("87/92", Label("CharacterControl/HPLabel"));
        }

        [Fact]
        public void DeathFadesShowsAnAdAndOffersTheWayBackToTown()
        {
            ToStage();
            System.IO.StringWriter output = new System.IO.StringWriter();
            System.IO.TextWriter was = System.Console.Out;
            System.Console.SetOut(output);
            try { Do("click CharacterControl PlayerDeath", "frames 30"); }
            finally { System.Console.SetOut(was); }
            Assert.Contains("[ad] interstitial shown", output.ToString());
            Assert.Null(Commands.Find("DeathReturnTown"));
            Do("frames 100");
            Assert.NotNull(Commands.Find("DeathReturnTown"));
            Do("click DeathReturnTown OpenScene GamePrepare", "frames 2");
            Assert.Equal("GamePrepare", Application.loadedLevelName);
        }
    }
}
