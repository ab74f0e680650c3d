/*
 * The battle jobs in stage 1-1, started as a player starts them through the host's scenes.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class LevelJobs
    {
        /// <summary>
        /// The whole screen dump is searched, so any object's line can match the text.
        /// </summary>
        static bool Shows(string text) { return Commands.Screen().Contains(text); }

        [Fact]
        public void TheHudShowsHpMpLevelAndTheShortcutSkills()
        {
            ToTown();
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
            ToTown();
            ToStage();
            float x = Fighter.AtCharacterPrefab.transform.position.x;
            Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyTag"));
            // Fight uses 240 160 as the joystick centre with offsets of 100, so 340 165 pushes
            // right. Over 150 frames the fighter must move more than 3 units.
            Do("touch 340 165", "frames 150", "release");
            Assert.True(Fighter.AtCharacterPrefab.transform.position.x > x + 3f);
            Assert.True(Commands.Find("MoveCamera").transform.position.x > 0f);
            Assert.NotEmpty(GameObject.FindGameObjectsWithTag("EnemyTag"));
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void AttacksInReachTakeMonsterHpWithNumbers()
        {
            ToTown();
            ToStage();
            // The wait lasts until some living monster with an HP text shows a bar value starting
            // "0.", that is, below full.
            Fight(() => System.Array.Exists(Monsters(), m => m.GetComponentInChildren<HPTextControl>() != null && Shows(m.name + "/HP/Bar/bar: 0.")));
            Assert.Matches("HDText: (Critical|Hit)?-[0-9]+", Commands.Screen());
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void MonstersGetAngryChaseAndHitTheFighterBack()
        {
            ToTown();
            ToStage();
            Fight(() => Monsters().Length > 0);
            Do("release");
            // Up to 60 × 30 frames are allowed for a monster to land a blow on the idle fighter.
            for (int i = 0; i < 60 && Label("CharacterControl/HPLabel") == "92/92"; i++) Do("frames 30");
            Assert.NotEqual("92/92", Label("CharacterControl/HPLabel"));
            Assert.Contains(Monsters(), m => m.GetComponent<EnemyAI>().IsEnrage);
            Assert.Matches("HDText: (Dodge|Critical-[0-9]+|-[0-9]+)", Commands.Screen());
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void KillsGiveExperienceAndALevel_DropsArePickedUpAndTold()
        {
            // The fighter is put at level 5 with experience one short of the next level, so the
            // first kill must bring LV.6.
            ToTown(5);
            Player.C_property.AddExp(Player.C_property.MaxExp - 1);
            ToStage();
            Fight(() => Shows("LevelLabel: LV.6"));
            Assert.Equal("LV.6", Label("CharacterControl/LevelLabel"));
            Assert.Contains("Monster Small dragon death", Label("Info/InfoList"));
            // Each dragon is killed at the fighter's feet, and Fight gets 50 steps to walk over
            // the drops until none is left.
            for (int i = 0; i < 100 && !Label("Info/InfoList").Contains("Picked up"); i++)
            {
                Kill(Fighter.AtCharacterPrefab.transform.position, 1f, false);
                Fight(() => !DropsLeft(), 50);
            }
            Assert.Contains("Picked up", Label("Info/InfoList"));
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void TheBossFallsTheStageClearsAndTheRewardCardsPay()
        {
            ToTown();
            Player.AddGold(5000);
            ToStage();
            // Before the clear the card panel is inactive, so the card can't be found by name
            // alone, and a click through its panel is refused.
            Assert.Equal("no active object Common1", Do("click Common1"));
            Assert.StartsWith("refused", Do("click LevelControl Common1"));
            Fight(() => Commands.Find("FanPaiGa") != null);
            Do("frames 2");
            Assert.Equal("Boss：LV.1", Label("BossHPUI/ShowGa/BossName"));
            Assert.Equal(1, PlayerPrefs.GetInt("PassLittleLevel"));
            // A common card pays either gold or exactly one item in the backpack.
            int gold = Player.Gold, items = Bag.KnapsackAtSize.Sum();
            Do("click Common2");
            Assert.True(Player.Gold > gold || Bag.KnapsackAtSize.Sum() == items + 1);
            Assert.NotEqual("", Label("LevelControl/FanPaiGa/CommonGoodsName2"));
            // After one common card is taken, the rest are covered, so a second pick is refused
            // and its name stays empty.
            Assert.Equal("refused: Common3 is covered by BoxCollideShadeCommon", Do("click Common3"));
            Assert.Equal("", Label("LevelControl/FanPaiGa/CommonGoodsName3"));
            gold = Player.Gold; items = Bag.KnapsackAtSize.Sum();
            Do("click Advanced3");
            string card = Label("LevelControl/FanPaiGa/AdvancedGoodsName3");
            int won = card.StartsWith("Gold: ") ? int.Parse(card.Substring(6)) : 0;
            // An advanced card costs Level × 150 + 200, which is 350 at level 1. A "Gold: N" card
            // gives N back; any other card adds one item instead.
            Assert.Equal(gold - (Player.C_property.Level * 150 + 200) + won, Player.Gold);
            Assert.Equal(won > 0 ? items : items + 1, Bag.KnapsackAtSize.Sum());
            Assert.StartsWith("Remaining time", Label("LevelControl/FanPaiGa/SurplusTimeLabel"));
            // Within 200 frames the countdown closes the card panel.
            Do("frames 200");
            Assert.Null(Commands.Find("FanPaiGa"));
            // Clearing 1-1 must make Stage2 selectable in chapter 1.
            Do("click ReturnTownGa", "frames 3", "click Chapter1");
            Assert.NotNull(Commands.Find("Stage2"));
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void ASkillSpendsMpAndCoolsDown_APotionHealsAndIsUsedUp_HpAndMpRegrow()
        {
            ToTown();
            ToStage();
            // The skill takes 9 MP and starts a cooldown, so a second click during it costs
            // nothing.
            Do("click CharacterControl Skill1TrueUI", "frames 40");
            Assert.Equal("53/62", Label("CharacterControl/MPLabel"));
            Assert.NotEqual("[ 0.00]", Label("CharacterControl/SkillCoolingShadeUI1"));
            Do("click CharacterControl Skill1TrueUI", "frames 5");
            Assert.Equal("53/62", Label("CharacterControl/MPLabel"));
            // One potion is put in the first prop slot, and using it must leave that slot at 0.
            Bag.PropItem[0] = 1;
            Fighter.ReduceHP(60);
            Do("click CharacterControl HPRevocer", "frames 1");
            Assert.Equal(0, Bag.PropItem[0]);
            Assert.Equal("87/92", Label("CharacterControl/HPLabel"));
            // Over 90 frames both HP and MP must grow back by 3 (87 to 90, and 53 to 56).
            Do("frames 90");
            Assert.Equal("90/92", Label("CharacterControl/HPLabel"));
            Assert.Equal("56/62", Label("CharacterControl/MPLabel"));
        }

        [Fact]
        public void DeathFadesShowsAnAdAndOffersTheWayBackToTown()
        {
            ToTown();
            ToStage();
            // Standard output is captured to catch the ad line. It is restored in finally so the
            // next tests write to the real stream even if play throws.
            System.IO.StringWriter output = new System.IO.StringWriter();
            System.IO.TextWriter was = System.Console.Out;
            System.Console.SetOut(output);
            try { Fighter.PlayerDeath(); Do("frames 30"); }
            finally { System.Console.SetOut(was); }
            Assert.Contains("[ad] interstitial shown", output.ToString());
            // The way back to town must not be offered after 30 frames, but it must be there by
            // 130.
            Assert.Null(Commands.Find("DeathReturnTown"));
            Do("frames 100");
            Assert.NotNull(Commands.Find("DeathReturnTown"));
            Do("click DeathReturnTown", "frames 2");
            Assert.Equal("GamePrepare", Application.loadedLevelName);
        }
    }
}
