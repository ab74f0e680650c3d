/*
 * Fills one shop entry's icon, level, price and name from the Equip component on the same object,
 * tints the name by quality, and passes a purchase click to the BuyWindowUI on the object named
 * Buy_Window.
 */
using UnityEngine;

public class ShopGoodsShowUI : MonoBehaviour {
	public UISprite Icon;
	public UILabel Lv;
	public UILabel Gold;
	public UILabel Name;

	private BuyWindowUI BuyWindow;

	private Equip myEquip;

	void Start () {
		if(GetComponent<Equip>() != null)
		{
			myEquip = GetComponent<Equip>();
		}
		BuyWindow = GameObject.Find("Buy_Window").GetComponent<BuyWindowUI>();
		Icon.spriteName = myEquip.EquipSpriteIconName;
		
		Lv.text = "LV " + myEquip.EquipLevel.ToString();
		Gold.text  = "Gold： "+myEquip.BuyPrice.ToString();
		Name.text = myEquip.m_nameshowItem.ToString();

		// Any other quality leaves the name gradient as it was set in the editor.
		if(myEquip.EquipQuality == EquipQualityEnum.White)
		{
			Name.gradientBottom= new Color(1,1,1);
			Name.gradientTop= new Color(1,1,1);
		}
		if(myEquip.EquipQuality == EquipQualityEnum.Blue)
		{
			Name.gradientBottom= new Color(0.19f,0.39f,1);
			Name.gradientTop= new Color(0.19f,0.39f,1);
		}
		if(myEquip.EquipQuality==EquipQualityEnum.PurPle)
		{
			Name.gradientBottom= new Color(0.58f,0.24f,1);
			Name.gradientTop= new Color(0.58f,0.24f,1);
		}
	}

	public void BuyEquipGoods ()
	{
		BuyWindow.BuyEquipWindow (myEquip.BuyPrice, myEquip.EquipName, myEquip);
	}
}
