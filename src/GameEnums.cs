/*
 * Shared game enums for stats, skills, equipment, fighter classes, attacks, drops, difficulty and
 * potions. Members take implicit values from 0 in the listed order, so inserting or reordering
 * members changes any stored or inspector-set value.
 */
using UnityEngine;

//战力属性
public enum BasePropertyEnum
{
    //力量
    Might,
    //智力
    Wit,
    //敏捷           
    Nimbleness,
    //体质
    Consituion,
    //意志
    Willpower
}

//副属性
public enum SecondPropertyEnum
{
    //暴击
    BJ,
    //暴击伤害
    HB,
    //命中
    MZ,
    //攻击力
    GJL,
    //防御力
    FYL,
    //普攻攻速
    PTGJSD,
    //移动速度
    YDSD,
    //生命回复速度
    HPHFSD,
    //法力恢复速度
    MPHFSD
}

//技能枚举
public enum CharacterSkillEnum
{
    Skill1,
    Skill2,
    Skill3,
    Skill4,
    Skill5,
    Skill6,
    Skill7
}

//装备部位
public enum EquipTypeEnum
{
    //武器
    Weapon,
    //上衣
    Jacket,
    //下装
    Pants,
    //鞋子
    Shoes,
    //腕饰
    Wristband,
    //项链
    Necklace
}

//装备品质
public enum EquipQualityEnum
{
    White,
    Blue,
    PurPle,
    Orange,
    Red
}

//格斗职业
public enum AtCharacterTypeEnum
{
    /// <summary>
    /// Each class has a _Man and a _Woman member; ReClothes swaps between the two to change sex
    /// without changing class.
    /// </summary>
    MJK_Man,
    MJK_Woman,
    SJS_Man,
    SJS_Woman
}

//攻击方式
public enum AttackTypeEnum
{
    NearAttack,
    FarAttack
}

//本层Boss掉落奖励
public enum DropGoodsEnum
{
    Equip,
    HP,
    MP,
    Ticket
}

//关卡难度
public enum ScreenRankEnum
{
    Common,
    KuJing,
    TianJiang,
    SenYu
}

//药品类型
public enum PropEnum
{
    HPPotion,
    MPPotion,
    Ticket
}
