/*
 * The town and shop jobs, started as a player starts them through the host's scenes.
 */
using System.Collections.Generic;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    /// <summary>
    /// Each test drives the town through Do command strings, clicking object methods and waiting
    /// frames. Replies are asserted to be empty, or to start with "refused" or "no active object".
    /// </summary>
    public class TownJobs
    {
        [Fact]
        public void NewGameStartsWithGoldAndSkillsAndAStartLater_BringsProgressBack()
        {
            ToTown();
            // A fresh town has 2000 gold, level 1, and the first two skills already in shortcuts.
            Assert.Equal(2000, Player.Gold);
            Assert.Equal(1, Player.C_property.Level);
            Assert.Equal("Skill1", PlayerPrefs.GetString("Skill1IsShortcuts"));
            Assert.Equal("Skill2", PlayerPrefs.GetString("Skill2IsShortcuts"));
            // Level 10 is high enough to wear what the level-1 shop offers, which the shop rule
            // test bounds at level 5.
            Player.C_property.Level = 10;
            Player.Gold = 5000;
            // This buys two weapons and an HP potion and wears the second weapon. The next line
            // sells the first, so exactly one worn weapon remains.
            Do("click Shop_x(Clone) BuyEquipGoods", "click Buy_Window ButtonEquipYes", "frames 1", "click Shop_x(Clone) BuyEquipGoods", "click Buy_Window ButtonEquipYes",
               "click PotionShop BuyHPPotion", "frames 2", "click Goods_X(Clone)#2 ShowProperty", "click Equip_Property_Panel FitOutIsPutEquip", "frames 1");
            Do("click Goods_X(Clone)#1 ShowProperty", "click Equip_Property_Panel SaleEquip", "frames 1");
            // Opening and closing the panel on the remaining piece must go through with an empty
            // reply.
            Assert.Equal("", Do("click Goods_X(Clone) ShowProperty", "click Equip_Property_Panel HideEquipPropertyPanel"));
            int gold = Player.Gold;
            Equip worn = Bag.GetEquipList(EquipTypeEnum.Weapon).Single();
            Assert.True(worn.IsFitOut);

            // NewGame is handed Prefs here. Starting and selecting again must bring back the gold,
            // level, potion, and the worn weapon with its values and worn flag.
            NewGame(Prefs);
            Do("click StartButton", "frames 2", "click SelectButton", "frames 3");
            Assert.Equal(gold, Player.Gold);
            Assert.Equal(10, Player.C_property.Level);
            Assert.Equal(1, Bag.PropItem[(int)PropEnum.HPPotion]);
            Equip back = Bag.GetEquipList(EquipTypeEnum.Weapon).Single();
            Assert.Equal(worn.EquipName, back.EquipName);
            Assert.Equal(worn.EquipFixedPropertyValue, back.EquipFixedPropertyValue);
            Assert.True(back.IsFitOut);
            Assert.True(Player.IsCharacterEquip[(int)EquipTypeEnum.Weapon]);
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void TheCharacterPanelShowsClassLevelAndStatsAndFollowsALevelUp()
        {
            ToTown();
            // A few frames pass before the panel is refreshed.
            Do("frames 5", "click CharacterPanel UpdatePropertyUI");
            // At level 1 the experience bar ends at 151, and 14 panel labels carry the full-width
            // colon of the stat lines.
            Assert.Equal("LV1 Assassin", Label("CharacterPanel/CharacterTypeAndLevelLabel"));
            Assert.Equal("92/92", Label("CharacterPanel/HPLabel"));
            Assert.Equal("0/151", Label("CharacterPanel/EXPLabel"));
            Assert.Equal("Strength：9", Label("CharacterPanel/MightLabel"));
            Assert.Equal(14, Commands.Screen().Split('\n').Count(l => l.StartsWith("CharacterPanel/") && l.Contains("：")));
            // 200 experience passes 151, leaving 49 toward level 2's 308, and Strength changes
            // with the level.
            Player.C_property.AddExp(200);
            Do("click CharacterPanel UpdatePropertyUI");
            Assert.Equal("LV2 Assassin", Label("CharacterPanel/CharacterTypeAndLevelLabel"));
            Assert.Equal("49/308", Label("CharacterPanel/EXPLabel"));
            Assert.NotEqual("Strength：9", Label("CharacterPanel/MightLabel"));
        }

        [Fact]
        public void SceneHelpersDoWhatTheirHeadersSay()
        {
            NewGame();
            Do("click StartButton", "frames 2");
            Assert.NotNull(Commands.Find("DragHint"));
            // A drag from x 900 to 800, held for 15 frames, dismisses the drag hint.
            Do("touch 900 400", "frames 1", "touch 800 400", "frames 15", "release", "frames 1");
            Assert.Null(Commands.Find("DragHint"));
            // Reloading the start scene must not add a second _InitCharacter.
            Application.LoadLevel("Start");
            Do("frames 2");
            Assert.Single(Engine.SceneObjects, o => o.name == "_InitCharacter");
            Do("click StartButton CloseGamobject InitSystem");
            Assert.Null(Commands.Find("InitSystem"));

            Do("click StartButton", "frames 2", "click SelectButton", "frames 3");
            // The test level has no monsters before it is entered, and exactly two once it is
            // loaded through the load screen.
            Do("click TestLevelButton", "frames 2");
            Assert.Empty(Get<ScreenDataControl>("_InitCharacter").AtLevelMonsters);
            Do("click testLevel LoadLevel", "click LoadScreen", "frames 4");
            Assert.Equal("Level", Application.loadedLevelName);
            Assert.Equal(2, Get<ScreenDataControl>("_InitCharacter").AtLevelMonsters.Count);
            Transform model = Fighter.AtCharacterPrefab.transform;
            Transform shade = model.GetComponentInChildren<ShadeCreate>().Shade.transform;
            // The shade's parent is lifted half a unit, yet one frame later the shade must be back
            // at the model's height.
            shade.parent.localPosition = new Vector3(0, 0.5f, 0);
            Do("frames 1");
            Assert.Equal(model.position.y, shade.position.y, 3);
            // The level-up glow shows on the next frame and is hidden again within twenty.
            Get<CharacterAttackControl>("CharacterControl").PlayerLevelEffect();
            Do("frames 1");
            GameObject glow = Get<CharacterAttackControl>("CharacterControl").LevelEffect;
            Assert.True(glow.activeSelf);
            Do("frames 20");
            Assert.False(glow.activeSelf);
            // The fight runs until monsters exist. The damage spark then gets a scale between 0.8
            // and 1.2, but not exactly one.
            Fight(() => Monsters().Length > 0);
            Do("frames 1");
            Monsters()[0].GetComponent<EnemyAttackControl>().PlayerDamageEffect();
            Do("frames 1");
            Transform spark = Monsters()[0].GetComponent<EnemyAttackControl>().DamageEffect.transform;
            Assert.InRange(spark.localScale.x, 0.8f, 1.2f);
            Assert.NotEqual(Vector3.one, spark.localScale);

            // With _System inactive, an AddGold broadcast must leave gold unchanged.
            Commands.Find("_System").SetActive(false);
            int gold = Player.Gold;
            Messenger.Broadcast<int>("AddGold", 100);
            Assert.Equal(gold, Player.Gold);
        }

        [Fact]
        public void APickedFighterGoesToTownAndIsShownThere_APaidModelShowsItsPriceAndStaysOut()
        {
            NewGame();
            // This picks the MJK group, whose first model is MJK_Woman0.
            Do("click StartButton", "frames 2", "click Models ChangerMJKorSJS true");
            ShopCharater shop = Get<ShopCharater>("Models");
            Assert.Equal("MJK_Woman0", shop.m_currcharater.name);
            // Two steps on, MJK_Woman2 shows a price of 1000 and can't be completed as bought.
            // Selecting it keeps the player in the shop scene with the model still unbought.
            Do("click Models ClickNextCharater", "click Models ClickNextCharater", "frames 1");
            Assert.Contains("Models/MJK_Woman2: model", Do("screen"));
            Assert.Equal("Buy 1000$", Label("Buttons/BuyButton/BuyLabel"));
            Assert.StartsWith("refused", Do("click MJK_Woman2 BuyCompelete"));
            Do("click BuyButton", "click SelectButton", "frames 2");
            Assert.Equal("ShopCharacter", Application.loadedLevelName);
            Assert.Equal(0, PlayerPrefs.GetInt("MJK_Woman2"));
            // Dragging left turns the model, and dragging right by the same amount turns it back.
            // The angle is checked modulo 360 with 0.01 added, so 359.99 counts as 0.
            Do("touch 900 400", "frames 1", "touch 800 400", "frames 5", "release");
            Assert.NotEqual(0f, shop.m_currcharater.transform.eulerAngles.y);
            Do("touch 900 400", "frames 1", "touch 1000 400", "frames 5", "release");
            Assert.Equal(0f, (shop.m_currcharater.transform.eulerAngles.y + 0.01f) % 360f, 1);
            // Stepping back to the free model and selecting it leads to GamePrepare with that
            // type, saved ID 1, and the matching panel label.
            Do("click Models ClickBackCharater", "click SelectButton", "frames 2");
            Assert.Equal("GamePrepare", Application.loadedLevelName);
            Assert.Equal(AtCharacterTypeEnum.MJK_Woman, Player.CharacterType);
            Assert.Equal(1, PlayerPrefs.GetInt("IdSCharacter"));
            Assert.Equal("LV1 Chibi Assassin", Label("CharacterPanel/CharacterTypeAndLevelLabel"));

            // SJS_Woman9 is marked bought, then a model one step back in the SJS group is selected
            // and the game restarts twice. The last start must give an empty reply and open on
            // MJK_Woman0.
            NewGame(Prefs);
            PlayerPrefs.SetInt("SJS_Woman9", 1);
            Do("click StartButton", "frames 2", "click Models ChangerMJKorSJS false", "click Models ClickBackCharater", "click SelectButton", "frames 2");
            NewGame(Prefs);
            Do("click StartButton", "frames 2", "click Models ChangerMJKorSJS true");
            NewGame(Prefs);
            Assert.Equal("", Do("click StartButton", "frames 2"));
            Assert.Equal("MJK_Woman0", Get<ShopCharater>("Models").m_currcharater.name);
        }

        [Fact]
        public void WearingAWeaponRaisesAttackOnThePanelAndSellingPaysForIt()
        {
            ToTown();
            // The attack label is read before any gear so it can be compared after wearing.
            string attack = Label("CharacterPanel/GJLLabel");
            Do("click Shop_x(Clone) BuyEquipGoods", "click Buy_Window ButtonEquipYes", "frames 2");
            Equip bought = Bag.GetEquipList(EquipTypeEnum.Weapon)[0];
            Do("click Goods_X(Clone) ShowProperty");
            // The weapon is worn only if its level allows it; selling is checked in either case.
            if (bought.EquipLevel <= Player.C_property.Level)
            {
                Do("click Equip_Property_Panel FitOutIsPutEquip", "frames 1");
                Assert.NotEqual(attack, Label("CharacterPanel/GJLLabel"));
            }
            int gold = Player.Gold;
            Do("click Goods_X(Clone) ShowProperty", "click Equip_Property_Panel SaleEquip", "frames 1");
            // The sale pays the piece's SellPrice and removes it from the bag.
            Assert.Equal(gold + bought.SellPrice, Player.Gold);
            Assert.Empty(Bag.GetEquipList(EquipTypeEnum.Weapon));
        }

        [Fact]
        public void BuyingEquipmentTakesTheGoldAndRefillsTheShop_TooLittleGoldWarns()
        {
            ToTown();
            // The first slot is counted before buying. Afterwards it holds as many pieces again,
            // so the bought piece has been replaced.
            Shop(out int count, out Equip first);
            Player.Gold = 5000;
            Do("click Shop_x(Clone) BuyEquipGoods", "click Buy_Window ButtonEquipYes", "frames 2");
            // The charge equals the BuyPrice of the first piece in the first grid.
            Assert.Equal(5000 - first.BuyPrice, Player.Gold);
            Assert.Single(Bag.GetEquipList(EquipTypeEnum.Weapon));
            Shop(out int after, out Equip _);
            Assert.Equal(count, after);
            Player.Gold = 0;
            Do("click Shop_x(Clone) BuyEquipGoods", "click Buy_Window ButtonEquipYes");
            Assert.Equal("Not enough gold！", Label("WarningWindow/Content"));
        }

        /// <summary>
        /// This counts the pieces in the first shop grid and returns the first one's Equip. An
        /// empty grid gives 0 and null.
        /// </summary>
        static void Shop(out int count, out Equip first)
        {
            count = 0; first = null;
            foreach (Transform t in Commands.Find("Shop").transform.GetChild(0))
            {
                if (first == null) first = t.GetComponent<Equip>();
                count++;
            }
        }

        [Fact]
        public void PotionsCostByLevelAndStopAtTen()
        {
            ToTown();
            // At level 1 an HP potion costs 250, so the starting 2000 buys exactly eight and
            // leaves nothing for an MP potion.
            Assert.Equal("Gold：250", Label("PotionShop/Golds"));
            for (int i = 0; i < 8; i++) Do("click PotionShop BuyHPPotion");
            Assert.Equal(0, Player.Gold);
            Assert.Equal(8, Bag.PropItem[0]);
            Do("click PotionShop BuyMPPotion");
            Assert.Equal("Not enough gold！", Label("WarningWindow/Content"));
            Player.Gold = 5000;
            // With gold restored, the first two of these purchases reach ten. The third is refused
            // with the maximum warning.
            Do("click PotionShop BuyHPPotion", "click PotionShop BuyHPPotion", "click PotionShop BuyHPPotion");
            Assert.Equal(10, Bag.PropItem[0]);
            Assert.Equal("The number of HP vials reaches its maximum!", Label("WarningWindow/Content"));
        }

        [Fact]
        public void LearningASkillCostsItsGoldAndAShortcutLeavesItsOtherSlot()
        {
            // At level 5, Skill4 can't be learned and the reply is "no active object". Skill3
            // costs 1500 (5000 − 3500), and learning it again charges nothing.
            ToTown(5);
            Assert.StartsWith("no active object", Do("click SkillPanel OnClickSkill1", "click SkillPanel OnClickSkill4", "click LrarnButton"));
            Player.Gold = 100;
            Do("click SkillPanel OnClickSkill3", "click LrarnButton");
            Assert.StartsWith("Not enough gold", Label("WarningWindow/Content"));
            Player.Gold = 5000;
            Do("click SkillPanel OnClickSkill3", "click LrarnButton");
            Assert.Equal(3500, Player.Gold);
            Assert.Equal("Yes", PlayerPrefs.GetString("Skill3"));
            Do("click SkillPanel OnClickSkill3", "click LrarnButton");
            Assert.Equal(3500, Player.Gold);
            // Putting Skill1 into shortcut slot 2 clears it from slot 1, so a skill sits in one
            // shortcut slot at a time.
            Do("click SkillPanel OnClickSkill1", "click ShortcutsButton", "click SkillPanel SaveShortcutsSkill2");
            Assert.Equal("Skill1", PlayerPrefs.GetString("Skill2IsShortcuts"));
            Assert.Equal("", PlayerPrefs.GetString("Skill1IsShortcuts"));
        }

        [Fact]
        public void DressingUpRebuildsThePreviewAndTheBattleModelFollows()
        {
            NewGame();
            Do("click StartButton", "frames 2");
            Equip orange = new Equip();
            // An orange weapon goes into the bag before selecting. The preview then shows
            // SJS_Woman1 with hair mesh 0 and texture 0_0.
            orange.InitEquip(EquipTypeEnum.Weapon, 10, EquipQualityEnum.Orange);
            Bag.AddEquip(orange);
            Do("click SelectButton", "frames 8", "click ReClothes DownModel");
            Assert.Contains("SJS_Woman1(Clone): model, hair HairMesh0, texture HairTexture0_0", Do("screen"));
            // Switching to the MJK male model sets the player's type, and stepping the hair swaps
            // the preview model's hair mesh.
            Do("click ReClothes ClickMJK", "click ReClothes SetMan", "frames 1");
            Assert.Equal(AtCharacterTypeEnum.MJK_Man, Player.CharacterType);
            string hair = Commands.Find("CharacterPrefabModel").GetComponent<CharacterAutoReClothes>().HairMesh.mesh.name;
            Do("click ReClothes UpHairModel", "frames 1");
            Assert.NotEqual(hair, Commands.Find("CharacterPrefabModel").GetComponent<CharacterAutoReClothes>().HairMesh.mesh.name);
        }

        [Fact]
        public void TheMapOpensByProgressAndFightLoadsTheStageThroughLoading()
        {
            ToTown();
            // Chapter 2 is locked at the start, and chapter 1 shows only its first stage, titled
            // 1-1.
            Assert.StartsWith("refused", Do("click Chapter2"));
            Do("click Chapter1");
            Assert.NotNull(Commands.Find("Stage1"));
            Assert.Null(Commands.Find("Stage2"));
            Do("click Stage1");
            Assert.Equal("1-1", Label("Map/LoadLevelWindow/WindowLoadLevelLab"));
            // Unlike the hell test, which first gives six tickets, Fight at the raised rank stays
            // in GamePrepare here. At normal rank it passes through Loading and reaches Level two
            // frames later, with no errors logged.
            Do("click Map UpRankLevel", "click Map UpRankLevel", "click Map UpRankLevel", "click Fight");
            Assert.Equal("GamePrepare", Application.loadedLevelName);
            Do("click Map DownRankLevel", "click Map DownRankLevel", "click Map DownRankLevel", "click Fight", "frames 1");
            Assert.Equal("Loading", Application.loadedLevelName);
            Do("frames 2");
            Assert.Equal("Level", Application.loadedLevelName);
            Assert.Equal(0, Engine.Errors);
        }
    }
}
