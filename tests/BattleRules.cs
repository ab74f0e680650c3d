/*
 * The rules the battle jobs rest on, through the game's own classes in the host's Level scene.
 */
using System.Collections.Generic;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class BattleRules
    {
        /// <summary>
        /// Only active HDText objects count, so a text that has been switched off drops out of the
        /// result.
        /// </summary>
        static GameObject[] Texts()
        {
            return Engine.SceneObjects.Where(o => o.name == "HDText" && o.activeInHierarchy).ToArray();
        }

        /// <summary>Fights until a floating text other than those already shown (and other than Dodge) appears.</summary>
        static string NextNumber()
        {
            HashSet<GameObject> seen = new HashSet<GameObject>(Texts());
            string text = null;
            // New texts are told apart by object, not by wording, so an object already active
            // before the call is never read again even if its label changes. If no new non-Dodge
            // text shows up before Fight gives up (steps used up or fighter dead), the result is
            // null.
            Fight(() => (text = Texts().Where(t => !seen.Contains(t)).Select(t => t.GetComponent<UILabel>().text).FirstOrDefault(l => l != "Dodge")) != null);
            return text;
        }

        [Fact]
        public void BlowsRollCriticalHitOrPlain_MonsterBlowsRollDodgeOrPlain()
        {
            ToTown();
            ToStage();
            BaseProperty me = Player.C_property;
            // The later checks rely on this HB bonus to keep the fighter's HP full: full HP is
            // asserted while it is in place, and a loss is awaited only after it is removed.
            me.Add_EquipSecondPropertyValue(SecondPropertyEnum.HB, 10f);
            Fight(() => Monsters().Length > 0);
            // A plain blow is expected to deal attack minus a third of the monster's DEF,
            // truncated by the int cast: GJL 30 against DEF 12 gives 30 - 4 = 26.
            int[] plain = Monsters().Select(m => (int)(me.GetSecondPropertyValue(SecondPropertyEnum.GJL) - m.GetComponent<EnemyProperty>().DEF / 3f)).ToArray();
            // With BJ raised by 10, the next number must be a critical at twice a plain value (26
            // gives "Critical-52"). Once BJ is removed, it must be a "Hit-" at 1.2 times,
            // truncated (26 × 1.2 = 31.2 gives "Hit-31").
            me.Add_EquipSecondPropertyValue(SecondPropertyEnum.BJ, 10f);
            Assert.Contains(NextNumber(), plain.Select(n => "Critical-" + n * 2));
            me.Del_EquipSecondPropertyValue(SecondPropertyEnum.BJ, 10f);
            Assert.Contains(NextNumber(), plain.Select(n => "Hit-" + (int)(n * 1.2f)));
            // Adding the negative of MZ brings it to zero, and then the number must carry no
            // prefix at all.
            me.Add_EquipSecondPropertyValue(SecondPropertyEnum.MZ, -me.GetSecondPropertyValue(SecondPropertyEnum.MZ));
            Assert.Contains(NextNumber(), plain.Select(n => "-" + n));

            // The joystick is released so the fighter stands still while monsters come to it. The
            // loop waits up to 60 × 30 frames for one of their blows to show "Dodge".
            Do("release");
            for (int i = 0; i < 60 && !Texts().Any(t => t.GetComponent<UILabel>().text == "Dodge"); i++) Do("frames 30");
            Assert.Equal(me.MaxHp, me.CurHp);
            me.Del_EquipSecondPropertyValue(SecondPropertyEnum.HB, 10f);
            // Texts already shown are set aside so that the first one appearing after the HP loss
            // can be matched against the amount lost. First throws if none appears within the 1200
            // single frames.
            HashSet<GameObject> seen = new HashSet<GameObject>(Texts());
            for (int i = 0; i < 1200 && me.CurHp == me.MaxHp; i++) Do("frames 1");
            string taken = Texts().Where(t => !seen.Contains(t)).Select(t => t.GetComponent<UILabel>().text).First();
            Assert.Equal("-" + (me.MaxHp - me.CurHp), taken);
        }

        [Fact]
        public void DropsDependOnTheEnemyKind()
        {
            ToTown();
            ToStage();
            Dictionary<string, int> drops = new Dictionary<string, int>();
            string kind = null;
            // The closure reads kind at the time of each message, so every drop is counted under
            // the enemy kind currently being killed. The ticket message is matched with its
            // trailing space, and any other "Drop " message counts as equipment.
            Messenger.AddListener<string>("AddInfo", info =>
            {
                string what = info == "Drop HP bottle" || info == "Drop Mana bottle" || info == "Drop Ticket " ? info : info.StartsWith("Drop ") ? "Drop equipment" : null;
                if (what != null) drops[kind + " " + what] = drops.GetValueOrDefault(kind + " " + what) + 1;
            });
            // Each kind is killed 100 times at the same spot: a minion at scale 1, an elite at
            // 1.2, and a boss at 1.5 with the boss flag set. The ranges below are therefore counts
            // per hundred kills.
            foreach (var (name, scale, boss) in new[] { ("minion", 1f, false), ("elite", 1.2f, false), ("boss", 1.5f, true) })
            {
                kind = name;
                for (int i = 0; i < 100; i++) Kill(new Vector3(12f, -1f, 0), scale, boss);
            }
            // A missing key reads as 0, so a kind that never dropped something counts as none.
            int Count(string key) { return drops.GetValueOrDefault(key); }
            Assert.Equal(0, Count("minion Drop Ticket ") + Count("elite Drop Ticket "));
            Assert.InRange(Count("boss Drop Ticket "), 15, 55);
            Assert.Equal(0, Count("boss Drop HP bottle") + Count("boss Drop Mana bottle"));
            Assert.InRange(Count("minion Drop equipment"), 2, 20);
            Assert.InRange(Count("elite Drop equipment"), 15, 40);
            Assert.InRange(Count("boss Drop equipment"), 28, 55);
            Assert.True(Count("elite Drop HP bottle") > 2 * Count("minion Drop HP bottle"));
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void TheBossBarSplitsHpIntoBarsAndDrainsBarByBar()
        {
            ToTown();
            ToStage();
            // The panel shown by the boss bar must not exist before the bar is set up.
            Assert.Null(Commands.Find("ShowGa"));
            BossHPBarControl bar = Get<BossHPBarControl>("BossHPUI");
            bar.InitBoosBar(2000, 2160, "Boss", 4);
            // The expected values agree with 348 HP per bar: 2000 = 5 × 348 + 260, giving label X5
            // and 260 / 348 ≈ 0.75 for the top bar.
            Assert.Equal(348, bar.OneInBarHPQuantity);
            Assert.Equal("X5", Label("BossHPUI/ShowGa/HPLabel"));
            Assert.Equal("0.75", Label("BossHPUI/ShowGa/HPBar"));
            // At 1000 HP the fill jumps at once to 1000 - 2 × 348 = 304, and 304 / 348 ≈ 0.87. The
            // count label stays at X5 and drops one bar at a time over the frames that follow.
            bar.UpdateBossBar(1000, 2160);
            Do("frames 1");
            Assert.Equal("0.87", Label("BossHPUI/ShowGa/HPBar"));
            Assert.Equal("X5", Label("BossHPUI/ShowGa/HPLabel"));
            Do("frames 45");
            Assert.Equal("X4", Label("BossHPUI/ShowGa/HPLabel"));
            Do("frames 150");
            Assert.Equal("X2", Label("BossHPUI/ShowGa/HPLabel"));
        }

        [Fact]
        public void AClearOpensTheNextStageOrChapter_ReplayingAnEarlierChapterKeepsProgress()
        {
            // Each tuple gives the chapter and stage to clear, the saved progress before, and the
            // progress expected after. Clearing 1-6 from (1,5) opens chapter 2 at (2,0); clearing
            // 2-1 from (2,0) gives (2,1); replaying 1-3 from (2,0) leaves it at (2,0).
            foreach (var (chapter, stage, big, little, bigAfter, littleAfter) in new[] { (1, 6, 1, 5, 2, 0), (2, 1, 2, 0, 2, 1), (1, 3, 2, 0, 2, 0) })
            {
                ToTown(20, big, little);
                ToStage(chapter, stage);
                Assert.Equal("Level", Application.loadedLevelName);
                Get<PassLevelControlUI>("LevelControl").PassLevel();
                Assert.Equal(bigAfter, PlayerPrefs.GetInt("PassBigLevel"));
                Assert.Equal(littleAfter, PlayerPrefs.GetInt("PassLittleLevel"));
            }
        }

        [Fact]
        public void APaidCardNeedsItsGold_TheCountdownTurnsAFreeCardByItself()
        {
            ToTown();
            ToStage();
            // At level 1 a paid card costs 1 × 150 + 200 = 350 by the formula the stage-clear test
            // checks, so 100 gold is not enough.
            Player.Gold = 100;
            Get<PassLevelControlUI>("LevelControl").PassLevel();
            // The card panel appears some frames after the clear, so the loop waits up to 300
            // single frames for it.
            for (int i = 0; i < 300 && Commands.Find("FanPaiGa") == null; i++) Do("frames 1");
            Assert.NotNull(Commands.Find("FanPaiGa"));
            Do("click Advanced1");
            Assert.Equal(100, Player.Gold);
            Assert.Equal("", Label("LevelControl/FanPaiGa/AdvancedGoodsName1"));
            // No card is clicked, so after the countdown a common card must be turned and named on
            // its own. Forty frames later the panel must close and the way back to town must show.
            Do("frames 160");
            Assert.NotEqual("", Label("LevelControl/FanPaiGa/CommonGoodsName1"));
            Do("frames 40");
            Assert.Null(Commands.Find("FanPaiGa"));
            Assert.NotNull(Commands.Find("ReturnTownGa"));
        }

        [Fact]
        public void AFullBackpackRefusesAPickedUpPiece()
        {
            ToTown(20);
            ToStage();
            // Every backpack section is set to its maximum, using the array index as the equipment
            // kind.
            for (int i = 0; i < Bag.KnapsackAtSize.Length; i++) Bag.KnapsackAtSize[i] = Bag.GetMaxKnapsackSize((EquipTypeEnum)i);
            for (int i = 0; i < 100 && !Label("Info/InfoList").Contains("Backpack is full"); i++)
            {
                // Each dragon dies at the fighter's own spot so its drop lands within reach. Fight
                // then walks for at most 50 steps until the refusal shows or no drop is left.
                Kill(Fighter.AtCharacterPrefab.transform.position, 1f, false);
                Fight(() => Label("Info/InfoList").Contains("Backpack is full") || !DropsLeft(), 50);
            }
            Assert.Contains("Backpack is full，Pickup failed", Label("Info/InfoList"));
            // Once "Drop" is removed, no other line may mention equipment, so no piece was taken
            // in; the weapon section must also still be at its maximum.
            Assert.DoesNotContain("equipment", Label("Info/InfoList").Replace("Drop", ""));
            Assert.Equal(Bag.GetMaxKnapsackSize(EquipTypeEnum.Weapon), Bag.KnapsackAtSize[0]);
        }
    }
}
