/*
 * Sells HP and MP potions at one level-based price. Each buy method checks the potion cap and then
 * the gold balance, and shows a warning and stops if either check fails. Otherwise it broadcasts a
 * gold deduction and a potion addition, then redraws the knapsack props.
 */
using UnityEngine;

public class BuyPotionUI : MonoBehaviour {
	private const int HpMpMax = 10;
	public UILabel Golds;
	public WarningWindowUI WarningWindow;

	private CharacterProperty myProperty;
	private CharacterKnapsack myKnapsack;
	private int myPrice;
	private KnapsackGoodsCreate myKnapsackGoods;
	
	void Start() {
		myProperty = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
		myKnapsackGoods = GameObject.Find("ControlScript").GetComponent<KnapsackGoodsCreate>();
		// The price is set once here from the level at Start; level 3 gives 3*50+200 = 350 gold.
		myPrice = myProperty.C_property.Level * 50 + 200;
		Golds.text = "Gold：" + myPrice;
	}
	
	public void BuyHPPotion() {
		// Slot 0 holds the HP potion count; at 10 or more, no more can be bought.
		if (myKnapsack.PropItem[0] >= HpMpMax) {
			WarningWindow.ShowWindow("Warning", "The number of HP vials reaches its maximum!");
			return;
		}
		
		// Gold exactly equal to the price passes, leaving zero.
		if (myProperty.Gold - myPrice < 0) {
			WarningWindow.ShowWindow("Warning", "Not enough gold！");
			return;
		}
		
		Messenger.Broadcast<int>("ReduceGold", myPrice);
		Messenger.Broadcast<PropEnum>("AddProp", PropEnum.HPPotion);
		myKnapsackGoods.UpdatePropUI();
	}
	
	public void BuyMPPotion() {
		if (myKnapsack.PropItem[1] >= HpMpMax) {
			WarningWindow.ShowWindow("Warning", "The number of MP vials reaches its maximum");
			return;
		}
		
		if (myProperty.Gold - myPrice < 0) {
			WarningWindow.ShowWindow("Warning", "Not enough gold！");
			return;
		}
		
		Messenger.Broadcast<int>("ReduceGold", myPrice);
		Messenger.Broadcast<PropEnum>("AddProp", PropEnum.MPPotion);
		myKnapsackGoods.UpdatePropUI();
	}
}
