/*
 * Fills the shop grids with randomly generated equipment: UpdateShop reads the character level,
 * rounds it to a tier, and for every equipment type creates 2 to 4 items. Each item is a new
 * Shop_x instance given an Equip component, initialised with a random level near the tier and a
 * random quality, then parented under its type's grid. Items are only added, so each UpdateShop
 * call appends to what the grids hold.
 */
using UnityEngine;

public class ShopGoodsCreate : MonoBehaviour
{

	public GameObject Shop_x;
	public GameObject WeaponGrid;
	public GameObject JacketGrid;
	public GameObject PantsGrid;
	public GameObject ShoesGrid;
	public GameObject WristbandGrid;
	public GameObject NecklaceGrid;
	
	private int myLevel;

	// Use this for initialization
	void Start () 
    {
        UpdateShop();
	}

    public void UpdateShop()
    {
        myLevel = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().C_property.Level;

        if (myLevel >= 5)
        {
            // The tier is the level rounded down to a multiple of 5, e.g. 17 gives 15; below 5 it
            // becomes 1, which CreateShopEquipItem treats as the starter tier.
            myLevel = myLevel - myLevel % 5;
        }
        else
        {
            myLevel = 1;
        }

        if (myLevel < 5 && myLevel != 1) { return; }

        for (int i = 0; i < System.Enum.GetValues(typeof(EquipTypeEnum)).Length; i++)
            { CreateShopEquip((EquipTypeEnum)i); }
    }

    /// <summary>
    /// 随机生成type类型的装备
    /// </summary>
    /// <param name="myType">My type.</param>
    private void CreateShopEquip (EquipTypeEnum myType)
	{
        // Integer Random.Range excludes 5, so each type gets 2, 3 or 4 items.
        int myRandom = Random.Range(2, 5);
        for (int i = 0; i < myRandom; i++)
        {
            CreateShopEquipItem(myType);
        }
	}

    /// <summary>
    /// 创建商店装备物体
    /// </summary>
    /// <param name="myType">My type.</param>
    public void CreateShopEquipItem(EquipTypeEnum myType)
    {
        GameObject parentGrid = EquipparentGrid(myType);
        GameObject ShopEquip = Instantiate(Shop_x, Vector3.zero, Quaternion.identity) as GameObject;
        ShopEquip.AddComponent<Equip>();

        // NewLevel runs 1..99, so 40 of 99 items are one tier higher: tier 15 yields 20 or 15, the
        // starter tier always 5, and results cap at 80.
        int NewLevel = Random.Range(1, 100);
        int RandomLvINit = 0;         
        if (myLevel != 1)
        { RandomLvINit = (NewLevel > 0 && NewLevel <= 40) ? (myLevel + 5) : (myLevel); }
        else
        { RandomLvINit = 5; }           

        if (RandomLvINit > 80) { RandomLvINit = 80; }
        ShopEquip.GetComponent<Equip>().InitEquip(myType, RandomLvINit, RandomEquipQuality());
        ShopEquip.transform.parent = parentGrid.transform;
        ShopEquip.transform.localPosition = Vector3.zero;
        ShopEquip.transform.localScale = parentGrid.transform.localScale;
        parentGrid.GetComponent<UIGrid>().Reposition();
    }   

	/// <summary>
	/// 根据物品类型指向其父类物体
	/// </summary>
	/// <returns>The parentgrid.</returns>
	/// <param name="myType">My type.</param>
	private GameObject EquipparentGrid (EquipTypeEnum myType)
	{
		switch (myType) 
		{
		case EquipTypeEnum.Weapon: return WeaponGrid;
		case EquipTypeEnum.Jacket: return JacketGrid;
		case EquipTypeEnum.Pants: return PantsGrid;
		case EquipTypeEnum.Shoes: return ShoesGrid;
		case EquipTypeEnum.Wristband: return WristbandGrid;
		case EquipTypeEnum.Necklace: return NecklaceGrid;
		default:
			break;
		}
		return null;
	}

    /// <summary>
    /// 随机装备品质
    /// </summary>
    /// <returns>The quality.</returns>
    private EquipQualityEnum RandomEquipQuality ()
	{
		// Rolls 1..10: 1–5 white (50%), 6–9 blue (40%), 10 purple (10%).
		int RandomQua = Random.Range (1, 11);
		
		if (RandomQua >= 1 && RandomQua <= 5)
		{
			return EquipQualityEnum.White;
		}
		if (RandomQua >= 6 && RandomQua <= 9)
		{
			return EquipQualityEnum.Blue;
		}
        return EquipQualityEnum.PurPle;
	}
}
