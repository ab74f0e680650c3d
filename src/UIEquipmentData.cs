/*
 * Equipment slot kinds, with None as the zero value, plus a static LoadingName string that any
 * script can read and set.
 */
using UnityEngine;


[SerializeField]
public enum UIEquipmentType
{
    None,
    Weapon_MainHand,
    Weapon_OffHand,
    Head,
    Necklace,
    Shoulders,
    Chest,
    Bracers,
    Gloves,
    Belt,
    Pants,
    Boots,
    Trinket
}

public static class LoadingStr
{
    public static string LoadingName;
}
