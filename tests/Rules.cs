/*
 * The rules the town jobs rest on, through the game's own classes.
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
    /// Most tests begin with NewGame, ToTown or Messenger.Cleanup. Each then asserts a rule through
    /// the game's own classes, either called directly or driven by Do commands.
    /// </summary>
    public class Rules
    {
        [Fact]
        public void ExperienceRaisesSeveralLevels_StopsAt80_HpMpClamp_GearAdds()
        {
            NewGame();
            BaseProperty p = new BaseProperty();
            p.InitializeProperty(1, new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f });
            // Level 1 needs 151 experience. The 400 added here leaves level 2 at 400 − 151 = 249,
            // so surplus experience carries over instead of being dropped.
            p.AddExp(100);
            p.AddExp(300);
            Assert.Equal(2, p.Level);
            Assert.Equal(249, p.CurExp);
            // Of the 541 added, 59 fills level 2's 308, 477 pays for level 3, and the last 5 is
            // where level 4 starts. So one call can raise two levels.
            p.AddExp(308 - 249 + 477 + 5);
            Assert.Equal(4, p.Level);
            Assert.Equal(5, p.CurExp);

            // Setting Level directly changes the stats read below: at level 10, constitution 60
            // goes with MaxHp 620.
            p.Level = 10;
            Assert.Equal(60, p.GetBasePropertyValue(BasePropertyEnum.Consituion));
            Assert.Equal(620, p.MaxHp);
            Assert.Equal(144f, p.GetSecondPropertyValue(SecondPropertyEnum.GJL), 3);
            // Ten constitution from gear adds 100 HP, so each point is worth 10 HP here, and
            // current HP rises with the maximum. Removing the gear must bring MaxHp back exactly.
            p.Add_EquipBasePropertyValue(BasePropertyEnum.Consituion, 10);
            Assert.Equal(720, p.MaxHp);
            Assert.Equal(720, p.CurHp);
            p.Del_EquipBasePropertyValue(BasePropertyEnum.Consituion, 10);
            Assert.Equal(620, p.MaxHp);
            // Gear crit adds on top of the character's own value, which at this state is √6 ×
            // 0.01.
            p.Add_EquipSecondPropertyValue(SecondPropertyEnum.BJ, 0.5f);
            Assert.Equal(0.5f + (float)System.Math.Sqrt(6) * 0.01f, p.GetSecondPropertyValue(SecondPropertyEnum.BJ), 5);

            // Out-of-range current HP and MP are clamped into 0..max on assignment, not rejected.
            p.CurHp = -5;
            Assert.Equal(0, p.CurHp);
            p.CurMp = p.MaxMp + 10;
            Assert.Equal(p.MaxMp, p.CurMp);

            p.Level = 79;
            // This leaves level 79 ten points short. The 40000 then crosses into level 80, and
            // everything past the cap is discarded, so CurExp stays 0.
            p.AddExp(p.MaxExp - 10);
            p.AddExp(40000);
            Assert.Equal(80, p.Level);
            Assert.Equal(0, p.CurExp);
            // At the cap, further experience is ignored, and the level reached is also written to
            // PlayerPrefs.
            p.AddExp(10);
            Assert.Equal(80, p.Level);
            Assert.Equal(0, p.CurExp);
            Assert.Equal(80, PlayerPrefs.GetInt("CharacterLevel"));
        }

        [Fact]
        public void MessagesReachListenersInOrderWithTwoArgumentsUntilRemovedOrCleanedUp()
        {
            // Messenger is static, so it is cleared first to drop listeners left behind by other
            // tests.
            Messenger.Cleanup();
            List<string> heard = new List<string>();
            Callback<int> first = n => heard.Add("first " + n);
            Callback<int> second = n => heard.Add("second " + n);
            Messenger.AddListener("Count", first);
            Messenger.AddListener("Count", second);
            // This is a second message with two typed arguments, which must arrive in the order
            // given.
            Messenger.AddListener<EquipTypeEnum, int>("Pair", (t, id) => heard.Add(t + " " + id));
            Messenger.Broadcast("Count", 1);
            Messenger.Broadcast("Pair", EquipTypeEnum.Shoes, 3);
            // Removing one listener must leave the other listener on the same message working.
            Messenger.RemoveListener("Count", first);
            Messenger.Broadcast("Count", 2);
            Messenger.RemoveListener("Count", second);
            // Neither a message whose listeners are all removed nor one nobody registered may
            // throw or record anything.
            Messenger.Broadcast("Count", 3);
            Messenger.Broadcast("Nobody", 4);
            // Cleanup also drops the "Pair" listener, so the last broadcast adds nothing to the
            // list.
            Messenger.Cleanup();
            Messenger.Broadcast("Pair", EquipTypeEnum.Shoes, 5);
            Assert.Equal(new[] { "first 1", "second 1", "Shoes 3", "second 2" }, heard);
        }

        [Fact]
        public void TheBackpackCapsPotionsAtTenAndGivesEveryPieceItsOwnSavedId()
        {
            ToTown();
            // Twelve of each go in: potions stop at ten, while tickets have no such cap.
            for (int i = 0; i < 12; i++) { Bag.AddProp(PropEnum.MPPotion); Bag.AddProp(PropEnum.Ticket); }
            Assert.Equal(10, Bag.GetPropValue(PropEnum.MPPotion));
            Assert.Equal(12, Bag.GetPropValue(PropEnum.Ticket));
            // SetProp clamps at ten too, and reducing from zero must not push the saved count
            // below 0.
            Bag.SetProp(PropEnum.HPPotion, 15);
            Assert.Equal(10, Bag.GetPropValue(PropEnum.HPPotion));
            Bag.SetProp(PropEnum.HPPotion, 0);
            Bag.ReduceProp(PropEnum.HPPotion);
            Assert.Equal(0, PlayerPrefs.GetInt("HPPotion"));

            // The same Equip object is added repeatedly, and every add hands out a fresh ID.
            Equip piece = new Equip();
            piece.InitEquip(EquipTypeEnum.Shoes, 5, EquipQualityEnum.White);
            Assert.Equal(1, Bag.AddEquip(piece));
            Assert.Equal(2, Bag.AddEquip(piece));
            // After ID 1 is deleted, the next add gets 3, so IDs aren't reused and the counter
            // keeps rising.
            Bag.DelEquip(EquipTypeEnum.Shoes, 1);
            Assert.Equal(3, Bag.AddEquip(piece));
            Assert.Equal(new[] { 2, 3 }, Bag.GetEquipList(EquipTypeEnum.Shoes).Select(e => e.EquipID).OrderBy(id => id));
            Assert.Equal(2, Bag.GetAtKnapsackSize(EquipTypeEnum.Shoes));
            // Each piece is saved under its slot name plus its ID, and the slot count under the
            // slot name plus "Size". The deleted piece's key is emptied.
            Assert.Equal("", PlayerPrefs.GetString("Shoes1"));
            Assert.NotEqual("", PlayerPrefs.GetString("Shoes3"));
            Assert.Equal(2, PlayerPrefs.GetInt("ShoesSize"));
        }

        [Fact]
        public void SavedEquipmentOfEveryQualityReadsBackTheSame_EvenWhereDecimalsTakeAComma()
        {
            NewGame();
            Do("click StartButton", "frames 2");
            LoadSaveData save = Get<LoadSaveData>("LoadSaveData");
            // The foreach has no braces, so each quality's check is one WithDecimalComma call, and
            // the lambda captures that iteration's quality.
            foreach (EquipQualityEnum quality in new[] { EquipQualityEnum.White, EquipQualityEnum.Blue, EquipQualityEnum.PurPle, EquipQualityEnum.Orange })
            WithDecimalComma(() =>
            {
                Equip made = new Equip();
                made.InitEquip(EquipTypeEnum.Weapon, 20, quality);
                // The ID and worn flag are set to non-default values so the round trip has to
                // carry them.
                made.EquipID = 7;
                made.IsFitOut = true;
                Equip back = save.ParseEquipSerializeData(save.CreateEquipSerializeData(made));
                foreach (string field in new[] { "EquipID", "EquipType", "EquipLevel", "EquipQuality", "EquipName", "EquipSpriteIconName", "Explain",
                    "EquipFixedPropertyName", "EquipFixedPropertyValue", "EquipSecondPropertyName", "EquipSecondPropertyValue", "BuyPrice", "SellPrice", "IsFitOut" })
                {
                    // Fields are found by name through reflection. A null on either side becomes
                    // an empty array, so a null array and an empty one count as equal.
                    System.Reflection.FieldInfo f = typeof(Equip).GetField(field);
                    Assert.Equal(f.GetValue(made) ?? new float[0], f.GetValue(back) ?? new float[0]);
                }
            });
        }

        [Fact]
        public void TableCellsReadByColumnAndRow_OutsideIsEmpty()
        {
            // Cells are read as (column, row), with row 0 holding the header texts.
            ExcelRead.OpenExcel("装备策划");
            Assert.Equal("Weapon name", ExcelRead.ReadExcel(0, 0));
            Assert.Equal("Level 0 weapon", ExcelRead.ReadExcel(3, 1));
            Assert.Equal("Extra accuracy", ExcelRead.ReadExcel(13, 0));
            // Rows 1 and 2 match in column 0 and carry no line break, so line endings are stripped
            // from cell text.
            Assert.Equal(ExcelRead.ReadExcel(0, 1), ExcelRead.ReadExcel(0, 2));
            Assert.DoesNotContain("\n", ExcelRead.ReadExcel(0, 2));
            // A column or row past the table reads as empty text.
            Assert.Equal("", ExcelRead.ReadExcel(99, 1));
            Assert.Equal("", ExcelRead.ReadExcel(0, 9999));
        }

        [Fact]
        public void EquipmentValuesPricesAndExtrasRiseWithQuality()
        {
            ToTown();
            // For each quality at item level 10, the tuple holds ranges for Might and attack,
            // price bounds, and the allowed number of extra properties.
            var qualities = new[] {
                (EquipQualityEnum.White, 9f, 13f, 40f, 55f, 750, 800, 0, 0),
                (EquipQualityEnum.Blue, 12f, 17f, 52f, 72f, 1000, 1100, 0, 0),
                (EquipQualityEnum.PurPle, 14f, 21f, 64f, 88f, 4200, 4700, 1, 3) };
            // Twenty pieces are made per quality so that values which differ between pieces get
            // sampled. The upper price bound in each tuple is exclusive, hence priceMax - 1.
            foreach (var (quality, mightMin, mightMax, atkMin, atkMax, priceMin, priceMax, extrasMin, extrasMax) in qualities)
                for (int n = 0; n < 20; n++)
                {
                    Equip e = new Equip();
                    e.InitEquip(EquipTypeEnum.Weapon, 10, quality);
                    Assert.Equal("Might", e.EquipFixedPropertyName[0]);
                    Assert.InRange(e.EquipFixedPropertyValue[0], mightMin, mightMax);
                    Assert.InRange(e.EquipFixedPropertyValue[1], atkMin, atkMax);
                    Assert.InRange(e.BuyPrice, priceMin, priceMax - 1);
                    // SellPrice is half of BuyPrice under integer division, e.g. 751 sells for
                    // 375.
                    Assert.Equal(e.BuyPrice / 2, e.SellPrice);
                    // A null name array counts as zero extras.
                    Assert.InRange(e.EquipSecondPropertyName == null ? 0 : e.EquipSecondPropertyName.Length, extrasMin, extrasMax);
                }
            // Orange carries exactly four extras, and its price range is checked on a single
            // piece.
            Equip orange = new Equip();
            orange.InitEquip(EquipTypeEnum.Weapon, 10, EquipQualityEnum.Orange);
            Assert.InRange(orange.BuyPrice, 5200, 6199);
            Assert.Equal(4, orange.EquipSecondPropertyName.Length);
        }

        [Fact]
        public void TheShopOffersTwoToFourPiecesASlotAtOrJustAboveThePlayersLevel()
        {
            // This maps player level to the piece levels the shop may offer: level 1 gets 5, level
            // 13 gets 10 or 15, and level 80 gets 80.
            foreach (var (level, allowed) in new[] { (1, new[] { 5 }), (13, new[] { 10, 15 }), (80, new[] { 80 }) })
            {
                ToTown(level);
                // Each child of Shop is one slot's grid and must hold two to four pieces.
                foreach (Transform grid in Commands.Find("Shop").transform)
                {
                    Assert.InRange(grid.childCount, 2, 4);
                    foreach (Transform item in grid) Assert.Contains(item.GetComponent<Equip>().EquipLevel, allowed);
                }
            }
        }

        [Fact]
        public void WearingNeedsTheLevel_AFullBackpackRefusesAPurchase()
        {
            ToTown();
            Player.Gold = 100000;
            Do("click Shop_x(Clone) BuyEquipGoods", "click Buy_Window ButtonEquipYes", "frames 2");
            // At level 1 the bought weapon's level is above the player's, so wearing it is refused
            // and IsFitOut stays false.
            Do("click Goods_X(Clone) ShowProperty", "click Equip_Property_Panel FitOutIsPutEquip", "frames 1");
            Assert.Equal("Character level is insufficient!", Label("WarningWindow/Content"));
            Assert.False(Bag.GetEquipList(EquipTypeEnum.Weapon)[0].IsFitOut);
            int gold = Player.Gold;

            // Setting the weapon slot's size to its maximum marks it full, so the next purchase
            // must be refused without taking gold.
            Bag.KnapsackAtSize[(int)EquipTypeEnum.Weapon] = Bag.GetMaxKnapsackSize(EquipTypeEnum.Weapon);
            Do("click Shop_x(Clone) BuyEquipGoods", "click Buy_Window ButtonEquipYes");
            Assert.Equal("Backpack full, cleanup after purchase！", Label("WarningWindow/Content"));
            Assert.Equal(gold, Player.Gold);
        }

        [Fact]
        public void HellModeTakesFiveTicketsAndRaisesTheRank()
        {
            ToTown();
            // Six tickets are given: three rank steps make hell mode, which costs five and leaves
            // one.
            Bag.SetProp(PropEnum.Ticket, 6);
            Do("click Chapter1", "click Stage1", "click Map UpRankLevel", "click Map UpRankLevel", "click Map UpRankLevel", "click Fight", "frames 3");
            Assert.Equal("Level", Application.loadedLevelName);
            Assert.Equal(1, Bag.GetPropValue(PropEnum.Ticket));
            // The rank the stage loaded with is read from the _InitCharacter object.
            Assert.Equal(ScreenRankEnum.SenYu, Get<ScreenDataControl>("_InitCharacter").Rank);
        }
    }
}
