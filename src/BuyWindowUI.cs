/*
 * Confirms and completes the purchase of one shop equipment item. BuyEquipWindow stores the price
 * and item and brings the window on screen. ButtonEquipYes then checks gold and backpack room,
 * charges the gold, refills the shop with a new item of the same type, and adds the bought item to
 * the knapsack and its UI. The window is hidden by moving it far off screen, and its gold label is
 * kept current through the UpdateCharacterGold message.
 */
using UnityEngine;

public class BuyWindowUI : MonoBehaviour {
	public UILabel CharacterGoldUI;
	public UILabel Content;
	public WarningWindowUI WarningWindow;
	
	private int myPrice;
	private Equip buyEquip;
	private CharacterProperty myProperty; 
	private CharacterKnapsack myKnapsack;
	private ShopGoodsCreate myShopGoods;
	private KnapsackGoodsCreate myKnapsackGoods;
	
	void Start() {
		myProperty = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
		myShopGoods = GameObject.Find("ControlScript").GetComponent<ShopGoodsCreate>();
		myKnapsackGoods = GameObject.Find("ControlScript").GetComponent<KnapsackGoodsCreate>();
		
		Messenger.AddListener<int>("UpdateCharacterGold", UpdateCharacterGold);
		// Broadcasting the current gold right after subscribing fills the label at once.
		Messenger.Broadcast<int>("UpdateCharacterGold", GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().Gold);
		gameObject.transform.localPosition = new Vector3(10000, 0, 0);
	}
	
	void OnDisable() {
		Messenger.RemoveListener<int>("UpdateCharacterGold", UpdateCharacterGold);
	}
	
	public void BuyEquipWindow(int price, string name, Equip myEquip) {
		gameObject.transform.localPosition = Vector3.zero;
		myPrice = price;
		buyEquip = myEquip;
		Content.text = "You want to use " + price.ToString() + " gold to buy " + ConvertNameItem.Instance.ConverAll(name);
	}
	
	public void ButtonEquipYes() {
		// Hiding first closes the window on every outcome, including both warnings.
		gameObject.transform.localPosition = new Vector3(10000, 0, 0);
		
		if (myProperty.Gold - myPrice < 0) {
			WarningWindow.ShowWindow("Warning", "Not enough gold！");
			return;
		}
		
		if (myKnapsack.GetAtKnapsackSize(buyEquip.EquipType) >= myKnapsack.GetMaxKnapsackSize(buyEquip.EquipType)) {
			WarningWindow.ShowWindow("Warning", "Backpack full, cleanup after purchase！");
			return;
		}
		
		Messenger.Broadcast<int>("ReduceGold", myPrice);
		// The type is kept in a local so the shop slot can be refilled after the shop item's
		// GameObject is destroyed.
		EquipTypeEnum myType = buyEquip.EquipType;
		
		DestroyImmediate(buyEquip.gameObject);
		
		myShopGoods.CreateShopEquipItem(myType);
		
		// Storage equipment
		int myId = myKnapsack.AddEquip(buyEquip);
		// AddEquip returns the knapsack id, which later lookups and deletions use together with
		// the type.
		buyEquip.EquipID = myId;
		
		myKnapsackGoods.CreateKnapsackEquipItem(buyEquip);
	}
	
	public void UpdateCharacterGold(int val) {
		CharacterGoldUI.text = "Gold：" + val.ToString();
	}

	public void ButtonNo() {
		gameObject.transform.localPosition = new Vector3(10000, 0, 0);
	}
}
