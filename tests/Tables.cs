/*
 * The four data tables, each read through the game's own code that loads it.
 */
using System;
using System.Xml;
using GameHost;
using UnityEngine;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    /// <summary>
    /// Each test walks a whole table through the code that loads it. A bad entry fails an assert
    /// whose message names the slot, quality and level, or the monster and attack.
    /// </summary>
    public class Tables
    {
        [Fact]
        public void EveryEquipmentSlotQualityAndLevelMakesANamedPieceWithValues()
        {
            ToTown();
            // This covers every slot, the four qualities, and levels 0 to 80 in steps of 5, which
            // is 17 levels per slot and quality.
            foreach (EquipTypeEnum type in Enum.GetValues(typeof(EquipTypeEnum)))
                foreach (EquipQualityEnum quality in new[] { EquipQualityEnum.White, EquipQualityEnum.Blue, EquipQualityEnum.PurPle, EquipQualityEnum.Orange })
                    for (int level = 0; level <= 80; level += 5)
                    {
                        Equip e = new Equip();
                        e.InitEquip(type, level, quality);
                        Assert.NotEqual("Item", ConvertNameItem.Instance.ConverAll(e.EquipName));
                        Assert.NotEqual("", e.Explain);
                        // Every fixed and extra value must be positive. A null extras array counts
                        // as having none.
                        Assert.All(e.EquipFixedPropertyValue, v => Assert.True(v > 0, type + " " + quality + " " + level));
                        Assert.All(e.EquipSecondPropertyValue ?? new float[0], v => Assert.True(v > 0, type + " " + quality + " " + level));
                    }
        }

        [Fact]
        public void EveryStageLoadsItsMonstersBossAndAreas_EvenWhereDecimalsTakeAComma()
        {
            ToTown();
            ScreenDataControl stages = Get<ScreenDataControl>("_InitCharacter");
            // Stage 1-2 is loaded once normally and once inside WithDecimalComma. The HPMultiply
            // read back must match, so stage numbers parse the same either way.
            stages.InitLevelProperty(1, 2, ScreenRankEnum.Common);
            float half = stages.AtLevelMonsters[0].HPMultiply;
            WithDecimalComma(() => stages.InitLevelProperty(1, 2, ScreenRankEnum.Common));
            Assert.Equal(half, stages.AtLevelMonsters[0].HPMultiply);
            // There are seven chapters, and RetuenLittleSize gives each chapter's stage count.
            Assert.Equal(7, stages.MaxPassBigLevelSize);
            int unlock = 0;
            for (int chapter = 1; chapter <= 7; chapter++)
                for (int stage = 1; stage <= stages.RetuenLittleSize(chapter); stage++)
                {
                    stages.InitLevelProperty(chapter, stage, ScreenRankEnum.Common);
                    // CameraPosiSize minus one is the number of areas, from 2 to 5, and each
                    // monster's CreateSize has exactly one entry per area.
                    Assert.InRange(stages.CameraPosiSize - 1, 2, 5);
                    Assert.NotEmpty(stages.AtLevelMonsters);
                    foreach (MonsterProperty m in stages.AtLevelMonsters)
                    {
                        Assert.NotNull(m.Model);
                        Assert.Equal(stages.CameraPosiSize - 1, m.CreateSize.Length);
                    }
                    Assert.NotNull(stages.AtLevelBossMonster.Model);
                    // Unlock levels never fall from one stage to the next and never pass 80, and
                    // the last stage unlocks at 80.
                    Assert.InRange(stages.RetuenLevelUnlockLevel(chapter, stage), unlock, 80);
                    unlock = stages.RetuenLevelUnlockLevel(chapter, stage);
                }
            Assert.Equal(80, unlock);
        }

        [Fact]
        public void EveryMonsterAttackReadsItsReachDamageAndSound()
        {
            ToTown();
            ToStage();
            ScreenDataControl stages = Get<ScreenDataControl>("_InitCharacter");
            XmlDocument table = new XmlDocument();
            // The monster attack table is an XML asset with 24 child elements, each named after
            // the monster it describes.
            table.LoadXml(((TextAsset)Resources.Load("怪物技能攻击", typeof(TextAsset))).text);
            Assert.Equal(24, table.DocumentElement.ChildNodes.Count);
            foreach (XmlElement row in table.DocumentElement.ChildNodes)
            {
                // Each copy is renamed to its row name because the lookups below are keyed by
                // monster name. One frame lets its components start.
                GameObject monster = (GameObject)UnityEngine.Object.Instantiate(stages.InMonsterNameReturnGameObject(row.Name));
                monster.name = row.Name;
                Do("frames 1");
                EnemyAttackControl attacks = monster.GetComponent<EnemyAttackControl>();
                foreach (string attack in attacks.AttackNameStr)
                {
                    // Each attack is set up at the monster's position. Its table entry must then
                    // name a sound and have a positive first damage value before the comma.
                    attacks.SkillInAttackParameterSet(monster.transform.position, attack);
                    Assert.NotEqual("", attacks.ReturnParamString(row.Name, attack, "攻击声音"));
                    Assert.True(float.Parse(attacks.ReturnParamString(row.Name, attack, "伤害百分比").Split(',')[0]) > 0, row.Name + " " + attack);
                }
                UnityEngine.Object.Destroy(monster);
            }
            // No error may have been logged through any of this.
            Assert.Equal(0, Engine.Errors);
        }

        [Fact]
        public void EveryClassHasSevenSkillsWithUnlockLevelGoldAndMana()
        {
            ToTown();
            SkillStudyControlUI skills = Get<SkillStudyControlUI>("SkillPanel");
            foreach (AtCharacterTypeEnum type in Enum.GetValues(typeof(AtCharacterTypeEnum)))
            {
                // Unlock levels start at 1 and never fall in enum order up to 80. Gold cost and
                // mana must be positive, and the description and icon must be present.
                int unlock = 1;
                foreach (CharacterSkillEnum skill in Enum.GetValues(typeof(CharacterSkillEnum)))
                {
                    Assert.InRange(int.Parse(skills.ReturnParamString(type, skill, "解锁等级")), unlock, 80);
                    unlock = int.Parse(skills.ReturnParamString(type, skill, "解锁等级"));
                    Assert.True(int.Parse(skills.ReturnParamString(type, skill, "学习消耗金币")) > 0);
                    Assert.True(int.Parse(skills.ReturnParamString(type, skill, "消耗MP")) > 0);
                    Assert.NotEqual("", skills.ReturnParamString(type, skill, "技能说明"));
                    Assert.NotEqual("", skills.ReturnParamString(type, skill, "图标Name"));
                }
                // Skill2 is available from level 1 for every class.
                Assert.Equal("1", skills.ReturnParamString(type, CharacterSkillEnum.Skill2, "解锁等级"));
            }
        }
    }
}
