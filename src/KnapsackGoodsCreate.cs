/*
 * Builds the inventory screen from the character's knapsack: Start finds the knapsack and the
 * fit-out controller by object name, fills the prop counters, then instantiates one UI item per
 * owned equipment into the grid for its type. Items marked as fitted are handed to EquipFitOutUI
 * right after creation, so the fit-out UI receives the new UI object's Equip component rather than
 * the knapsack entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class KnapsackGoodsCreate : MonoBehaviour
{

	public GameObject Goods_X;
	public GameObject WeaponGrid;
	public GameObject JacketGrid;
	public GameObject PantsGrid;
	public GameObject ShoesGrid;
	public GameObject WristbandGrid;
	public GameObject NecklaceGrid;
    /// <summary>
    /// Both arrays are sized from PropEnum's value count and indexed by casting a loop index to
    /// PropEnum, so the enum values must run 0..n-1 in the same order as the Inspector entries.
    /// </summary>
    public GameObject[] PropGa = new GameObject[System.Enum.GetValues(typeof(PropEnum)).Length];
    public UILabel[] PropLa = new UILabel[System.Enum.GetValues(typeof(PropEnum)).Length];

	private EquipFitOutUI myFitOutUI;
	private CharacterKnapsack myKnapsack;
	void Start ()
	{
		myKnapsack = GameObject.Find ("_InitCharacter").GetComponent<CharacterKnapsack>();
		myFitOutUI = GameObject.Find ("ControlScript").GetComponent<EquipFitOutUI> ();

        UpdatePropUI();        
        UpdateKnapsackEquipUI();
	}

    /// <summary>
    /// 根据参数创建Equip的UI物体
    /// </summary>
    /// <returns>返回创建的UI物体</returns>
    /// <param name="myEquip">My equip.</param>
    public GameObject CreateKnapsackEquipItem (Equip myEquip)
	{
		GameObject parentGrid = EquipparentGrid(myEquip.EquipType);
		GameObject ShopEquip = Instantiate(Goods_X, Vector3.zero, Quaternion.identity) as GameObject;
		// AssignEquip loads the knapsack entry's data into the clone's own Equip component, which
		// is what the item's other scripts read.
		ShopEquip.GetComponent<Equip>().AssignEquip(myEquip);

		ShopEquip.transform.parent = parentGrid.transform;
		ShopEquip.transform.localPosition = Vector3.zero;
		// The item copies its grid's scale and sits at local zero until Reposition lays the grid
		// out again and moves it into its slot.
		ShopEquip.transform.localScale = parentGrid.transform.localScale;
		parentGrid.GetComponent<UIGrid>().Reposition();

		return ShopEquip;
	}

    //更新所有装备UI位置
	public void RepositionAnyGoods()
	{
		WeaponGrid.GetComponent<UIGrid>().Reposition();
		JacketGrid.GetComponent<UIGrid>().Reposition();
		PantsGrid.GetComponent<UIGrid>().Reposition();
		ShoesGrid.GetComponent<UIGrid>().Reposition();
		WristbandGrid.GetComponent<UIGrid>().Reposition();
		NecklaceGrid.GetComponent<UIGrid>().Reposition();
	}

    /// <summary>
    /// 根据参数确定该装备的父物体
    /// </summary>
    /// <returns>返回装备的父物体</returns>
    /// <param name="myType">My type.</param>
    private GameObject EquipparentGrid(EquipTypeEnum myType)
    {
        // Maps each of the six equipment types to its grid; any other value returns null.
        switch (myType)
        {
            case EquipTypeEnum.Weapon:
                return WeaponGrid;
            case EquipTypeEnum.Jacket:
                return JacketGrid;
            case EquipTypeEnum.Pants:
                return PantsGrid;
            case EquipTypeEnum.Shoes:
                return ShoesGrid;
            case EquipTypeEnum.Wristband:
                return WristbandGrid;
            case EquipTypeEnum.Necklace:
                return NecklaceGrid;
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// 更新背包道具UI数值
    /// </summary>
    public void UpdatePropUI()
    {
        for (int i = 0; i < System.Enum.GetValues(typeof(PropEnum)).Length; i++)
        {
            int count = myKnapsack.GetPropValue((PropEnum)i);
            PropLa[i].text = count.ToString();
            // A prop with zero or negative count still gets its label text, but its whole entry is
            // hidden.
            if (count <= 0)
            {
                PropGa[i].SetActive(false);
            }
            else
            {
                PropGa[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 初始化装备
    /// </summary>
    private void UpdateKnapsackEquipUI()
    {
        // Walks every EquipTypeEnum value as an index, so each type's list is shown in its own
        // grid.
        for (int i = 0; i < System.Enum.GetValues(typeof(EquipTypeEnum)).Length; i++)
        {
            List<Equip> list = myKnapsack.GetEquipList((EquipTypeEnum)i);
            for (int j = 0; j < list.Count; j++)
            {
                GameObject EquipPro = CreateKnapsackEquipItem(list[j]);
                if (list[j].IsFitOut)
                {
                    myFitOutUI.EquipFitOut(EquipPro.GetComponent<Equip>());
                    continue;
                }
            }
        }
    }   
}
