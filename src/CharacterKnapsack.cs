/*
 * Keeps the player's inventory: a count for each consumable item type, and one dictionary of
 * equipment per equipment slot, each with its own ID counter. Start registers the three item
 * handlers with Messenger, reloads every item count from PlayerPrefs and gives every slot a
 * capacity of 42. AddEquip stores a copy of the equipment under a fresh ID, broadcasts it for
 * saving and bumps the slot's used count. DelEquip removes an entry, broadcasts the removal and
 * lowers that count. Every item-count change writes the new value back to PlayerPrefs at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterKnapsack : MonoBehaviour {
    /// <summary>
    /// Upper bound for HPPotion and MPPotion counts only; other item types have no cap here.
    /// </summary>
    private const int HpMpMax = 10;


    [HideInInspector]
    public int[] KnapsackMaxSize = new int[System.Enum.GetValues(typeof(EquipTypeEnum)).Length];
    [HideInInspector]
    public int[] KnapsackAtSize = new int[System.Enum.GetValues(typeof(EquipTypeEnum)).Length];
    [HideInInspector]
    public int[] PropItem = new int[System.Enum.GetValues(typeof(PropEnum)).Length];

    /// <summary>
    /// Last ID handed out per slot. Each counter is raised before use, so IDs start at 1 and are
    /// never reused after a delete; 0 therefore never names a stored item.
    /// </summary>
    private int WeaponID = 0;
    private int JacketID = 0;
    private int PantsID = 0;
    private int ShoesID = 0;
    private int WristbandID = 0;
    private int NecklaceID = 0;
    /// <summary>
    /// One dictionary per slot, keyed by the ID from the matching counter.
    /// </summary>
    private Dictionary<int, Equip> WeaponItem = new Dictionary<int, Equip>();
    private Dictionary<int, Equip> JacketItem = new Dictionary<int, Equip>();
    private Dictionary<int, Equip> PantsItem = new Dictionary<int, Equip>();
    private Dictionary<int, Equip> ShoesItem = new Dictionary<int, Equip>();
    private Dictionary<int, Equip> WristbandItem = new Dictionary<int, Equip>();
    private Dictionary<int, Equip> NecklaceItem = new Dictionary<int, Equip>();

    // Use this for initialization
    void Start() {
        // Lets other components change item counts by message name instead of holding a reference
        // to this component.
        Messenger.AddListener<PropEnum>("AddProp", AddProp);
        Messenger.AddListener<PropEnum>("ReduceProp", ReduceProp);
        Messenger.AddListener<PropEnum, int>("SetProp", SetProp);
        // Restores saved counts through SetProp, so stored values are clamped again and written
        // back; a missing key loads as 0.
        for (int i = 0; i < System.Enum.GetValues(typeof(PropEnum)).Length; i++) {
            SetProp((PropEnum)i, PlayerPrefs.GetInt(((PropEnum)i).ToString(), 0));
        }

        for (int i = 0; i < KnapsackMaxSize.Length; i++) {
            KnapsackMaxSize[i] = 42;
        }
    }

    //取得该道具最大容量
    public int GetMaxKnapsackSize(EquipTypeEnum eType) {
        return KnapsackMaxSize[(int)eType];
    }

    //取得目前该道具数量
    public int GetAtKnapsackSize(EquipTypeEnum eType) {
        return KnapsackAtSize[(int)eType];
    }

    //判断是否还有空间放道具
    public bool IsKnapsackVolume(EquipTypeEnum eType) {
        // True while used < capacity, e.g. 41 of 42 gives true and 42 of 42 gives false.
        return KnapsackAtSize[(int)eType] < KnapsackMaxSize[(int)eType] ? true : false;
    }

    //取道具数量
    public int GetPropValue(PropEnum myProp) {
        return PropItem[(int)myProp];
    }

    //设置装备列表（返回myType类型装备列表）
    public List<Equip> GetEquipList(EquipTypeEnum myType) {
        // A type not listed in the switch returns an empty list rather than null.
        List<Equip> myEquips = new List<Equip>();

        switch (myType) {
            case EquipTypeEnum.Weapon:
                EquipList(WeaponItem, myEquips);
                break;
            case EquipTypeEnum.Jacket:
                EquipList(JacketItem, myEquips);
                break;
            case EquipTypeEnum.Pants:
                EquipList(PantsItem, myEquips);
                break;
            case EquipTypeEnum.Shoes:
                EquipList(ShoesItem, myEquips);
                break;
            case EquipTypeEnum.Wristband:
                EquipList(WristbandItem, myEquips);
                break;
            case EquipTypeEnum.Necklace:
                EquipList(NecklaceItem, myEquips);
                break;
        }
        return myEquips;
    }

    //赋值装备列表
    private void EquipList(Dictionary<int, Equip> myEquipD, List<Equip> myEquips) {
        // Fills the caller's list with new Equip objects copied from the stored ones, so the
        // caller can edit them without touching the dictionary.
        int i = 0;
        foreach (Equip myEquip in myEquipD.Values) {
            Equip val = new Equip();
            val.AssignEquip(myEquip);
            myEquips.Add(val);
            myEquips[i++].AssignEquip(myEquip);
        }
    }

    //取得该装备值
    public Equip GetEquipItem(EquipTypeEnum myType, int ID) {
        switch (myType) {
            case EquipTypeEnum.Weapon:
                return EquipItem(WeaponItem, ID);
            case EquipTypeEnum.Jacket:
                return EquipItem(JacketItem, ID);
            case EquipTypeEnum.Pants:
                return EquipItem(PantsItem, ID);
            case EquipTypeEnum.Shoes:
                return EquipItem(ShoesItem, ID);
            case EquipTypeEnum.Wristband:
                return EquipItem(WristbandItem, ID);
            case EquipTypeEnum.Necklace:
                return EquipItem(NecklaceItem, ID);
        }
        return null;
    }

    //取得该装备值
    private Equip EquipItem(Dictionary<int, Equip> myEquipD, int ID) {
        // Matches on the EquipID field by a linear scan, not on the dictionary key; returns the
        // stored object itself, not a copy, and null when nothing matches.
        foreach (Equip val in myEquipD.Values) {
            if (val.EquipID == ID) {
                return val;
            }
        }
        return null;
    }

    //增加装备   返回该装备ID
    public int AddEquip(Equip myEquip) {
        // The stored object is this copy, so later changes to the caller's object do not reach the
        // inventory.
        Equip val = new Equip();
        val.AssignEquip(myEquip);

        int KeyID = 0;
        switch (myEquip.EquipType) {
            case EquipTypeEnum.Weapon:
                KeyID = AddWeapon(val);
                break;
            case EquipTypeEnum.Jacket:
                KeyID = AddJacket(val);
                break;
            case EquipTypeEnum.Pants:
                KeyID = AddPants(val);
                break;
            case EquipTypeEnum.Shoes:
                KeyID = AddShoes(val);
                break;
            case EquipTypeEnum.Wristband:
                KeyID = AddWristband(val);
                break;
            case EquipTypeEnum.Necklace:
                KeyID = AddNecklace(val);
                break;
        }

        // KeyID stays 0 when the type matches no case; the copy then gets ID 0 and is neither
        // stored nor saved.
        val.EquipID = KeyID;
        

        if (KeyID > 0) {
            Messenger.Broadcast<Equip>("SaveEquipData", val);
        }

        // Raised for every call, including the unmatched case above.
        KnapsackAtSize[(int)myEquip.EquipType]++;

        return KeyID;
    }

    //添加补给品数
    public void AddProp(PropEnum myProp) {
        PropItem[(int)myProp]++;
        // Example: HPPotion at 10 becomes 11 and is cut back to 10; any other item type keeps
        // counting up.
        if (PropItem[(int)myProp] > HpMpMax && (myProp == PropEnum.HPPotion || myProp == PropEnum.MPPotion)) {
            PropItem[(int)myProp] = HpMpMax;
        }
        // The enum name is the PlayerPrefs key, the same key Start reads.
        PlayerPrefs.SetInt(myProp.ToString(), PropItem[(int)myProp]);
    }

    //减少补给品数
    public void ReduceProp(PropEnum myProp) {
        PropItem[(int)myProp]--;
        // Stops a count at 0 when more items are removed than held.
        if (PropItem[(int)myProp] < 0) {
            PropItem[(int)myProp] = 0;
        }
        PlayerPrefs.SetInt(myProp.ToString(), PropItem[(int)myProp]);
    }

    //设置补给品数
    public void SetProp(PropEnum myProp,int val) {
        PropItem[(int)myProp] = val;
        // Negative input is stored as 0, e.g. SetProp(HPPotion, -3) leaves 0.
        if (PropItem[(int)myProp] < 0) {
            PropItem[(int)myProp] = 0;
        }
        // Same potion cap as AddProp, e.g. SetProp(MPPotion, 25) leaves 10.
        if (PropItem[(int)myProp] > HpMpMax && (myProp == PropEnum.HPPotion || myProp == PropEnum.MPPotion)) {
            PropItem[(int)myProp] = HpMpMax;
        }
        PlayerPrefs.SetInt(myProp.ToString(), PropItem[(int)myProp]);
    }

    //添加武器
    private int AddWeapon(Equip myEquip) {
        // Counter first, then insert, so the key, the EquipID and the return value are the same
        // new number.
        WeaponID++;
        WeaponItem.Add(WeaponID, myEquip);
        myEquip.EquipID = WeaponID;
        return WeaponID;
    }

    //添加上衣
    private int AddJacket(Equip myEquip) {
        JacketID++;
        JacketItem.Add(JacketID, myEquip);
        myEquip.EquipID = JacketID;
        return JacketID;
    }

    //添加裤子
    private int AddPants(Equip myEquip) {
        PantsID++;
        PantsItem.Add(PantsID, myEquip);
        myEquip.EquipID = PantsID;
        return PantsID;
    }
    //添加鞋子
    private int AddShoes(Equip myEquip) {
        ShoesID++;
        ShoesItem.Add(ShoesID, myEquip);
        myEquip.EquipID = ShoesID;
        return ShoesID;
    }

    //添加护腕
    private int AddWristband(Equip myEquip) {
        WristbandID++;
        WristbandItem.Add(WristbandID, myEquip);
        myEquip.EquipID = WristbandID;
        return WristbandID;
    }

    //添加项链
    private int AddNecklace(Equip myEquip) {
        NecklaceID++;
        NecklaceItem.Add(NecklaceID, myEquip);
        myEquip.EquipID = NecklaceID;
        return NecklaceID;
    }

    //删除该装备
    public void DelEquip(EquipTypeEnum myType, int id) { //删除装备
        switch (myType) {
            case EquipTypeEnum.Weapon:
                DelWeapon(id);
                break;
            case EquipTypeEnum.Jacket:
                DelJacket(id);
                break;
            case EquipTypeEnum.Pants:
                DelPants(id);
                break;
            case EquipTypeEnum.Shoes:
                DelShoes(id);
                break;
            case EquipTypeEnum.Wristband:
                DelWristband(id);
                break;
            case EquipTypeEnum.Necklace:
                DelNecklace(id);
                break;
        }
        //删除后，发送消息，告知据点删除该装备
        Messenger.Broadcast<EquipTypeEnum, int>("DelEquipData", myType, id);

        // Lowered for every call, whether or not the ID was present in the dictionary.
        KnapsackAtSize[(int)myType]--;
    }

    //删除武器
    public void DelWeapon(int id) {
        // The ContainsKey check makes deleting an unknown ID do nothing.
        if (WeaponItem.ContainsKey(id))
            WeaponItem.Remove(id);
    }

    //删除上衣
    public void DelJacket(int id) {
        if (JacketItem.ContainsKey(id))
            JacketItem.Remove(id);
    }

    //删除裤子
    public void DelPants(int id) {
        if (PantsItem.ContainsKey(id))
            PantsItem.Remove(id);
    }
    //删除鞋子
    public void DelShoes(int id) {
        if (ShoesItem.ContainsKey(id))
            ShoesItem.Remove(id);
    }

    //删除护腕
    public void DelWristband(int id) {
        if (WristbandItem.ContainsKey(id))
            WristbandItem.Remove(id);
    }

    //删除项链
    public void DelNecklace(int id) {
        if (NecklaceItem.ContainsKey(id))
            NecklaceItem.Remove(id);
    }

}
