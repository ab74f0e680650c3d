using UnityEngine;

public class EquipFitOutUI : MonoBehaviour {
	
	public Transform WeaponPosi;
	public Transform JacketPosi;
	public Transform PantsPosi;
	public Transform ShoesPosi;
	public Transform WristbandPosi;
	public Transform NecklacePosi;
	
	public GameObject Goods_X;
	
	public GameObject[] OutEquipUI = new GameObject[System.Enum.GetValues(typeof(EquipTypeEnum)).Length];
	public GameObject[] OutEquipFixOutUI = new GameObject[System.Enum.GetValues(typeof(EquipTypeEnum)).Length];
	private GameObject ga;
	
	private CharacterKnapsack myKnapsack;
	
	void Start () {
		myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
	}
	
	/// <summary>
	/// Load equipment onto body
	/// </summary>
	public void EquipFitOut(Equip myEquip) {
		
		// Model Creation
		switch(myEquip.EquipType) {
			case EquipTypeEnum.Weapon:
				SetPosi(WeaponPosi);
				break;
			case EquipTypeEnum.Jacket:
				SetPosi(JacketPosi);
				break;
			case EquipTypeEnum.Pants:
				SetPosi(PantsPosi);
				break;
			case EquipTypeEnum.Shoes:
				SetPosi(ShoesPosi);
				break;
			case EquipTypeEnum.Wristband:
				SetPosi(WristbandPosi);
				break;
			case EquipTypeEnum.Necklace:
				SetPosi(NecklacePosi);
				break;
		}
		
		ga.GetComponent<Equip>().AssignEquip(myEquip);
		ga.GetComponent<Equip>().IsFitOut = true;
		myEquip.IsFitOut = true;
		
		// This part of the equipment UI already exists
		if (OutEquipUI[(int)myEquip.EquipType] != null) {
			// For Knapsack 
			OutEquipFixOutUI[(int)myEquip.EquipType].transform.parent.GetComponent<Equip>().IsFitOut = false;
			Messenger.Broadcast<Equip>("UpdateEquipDate", OutEquipFixOutUI[(int)myEquip.EquipType].transform.parent.GetComponent<Equip>());
			// Remove the icon from the equipment
			OutEquipFixOutUI[(int)myEquip.EquipType].SetActive(false);
			// Remove the character equipment
			Destroy(OutEquipUI[(int)myEquip.EquipType]);
		}
		
		foreach (Transform ChildTr in myEquip.gameObject.transform) {
			if (ChildTr.gameObject.name == "FixOut") {
				OutEquipFixOutUI[(int)myEquip.EquipType] = ChildTr.gameObject;
			}
		}
		
		OutEquipUI[(int)myEquip.EquipType] = ga;
		
		// Load equipment - related role properties will also change
		Messenger.Broadcast<Equip>("OutEquip", myEquip);
		
		// KnapsackGoodsShowUI - > DragAndDropItem
		myEquip.GetComponent<KnapsackGoodsShowUI>().FixOut.gameObject.SetActive(true);
		
		// Update the equipment worn on the basic panel
		Messenger.Broadcast<Equip>("UpdateEquipDate", myEquip);
	}
	
	public void EquipUnloadOut(Equip myEquip) {
		Destroy(OutEquipUI[(int)myEquip.EquipType]);
		// Uninstall equipment - will also change the role of the related properties
		Messenger.Broadcast<Equip>("UnfixEquip", myEquip);		

		// KnapsackGoodsShowUI - > DragAndDropItem
		OutEquipFixOutUI[(int)myEquip.EquipType].transform.parent.GetComponent<Equip>().IsFitOut = false;
		OutEquipFixOutUI[(int)myEquip.EquipType].transform.parent.GetComponent<KnapsackGoodsShowUI>().FixOut.gameObject.SetActive(false);
		myEquip.IsFitOut = false;
		
		// Removal equipment - to update the role equipment is worn on the basic panel
		Messenger.Broadcast<Equip>("UpdateEquipDate", myEquip);
	}
	
	/// <summary>
	/// Set the parent coordinates of the object
	/// </summary>
	private void SetPosi(Transform Myparent) {
		ga = Instantiate(Goods_X, Vector3.zero, Quaternion.identity) as GameObject;
		ga.transform.parent = Myparent;
		ga.GetComponent<KnapsackGoodsShowUI>().Icon.depth = 10;
		ga.transform.localScale = Vector3.one;
		ga.transform.localPosition = Vector3.zero;
	}
}
