/*
 * Shows the detail panel for one equipment item and carries out the actions offered on it.
 * ShowEquipPropertyPanel remembers the item in AtEquip and places the panel at the item. It fills
 * in the name, type, level, icon, price and property lines in a colour chosen by quality, and
 * sizes the background to the content. FitOutIsPutEquip and SaleEquip act on that remembered item,
 * so the panel must be shown first. Equipping and removing go through EquipFitOutUI, and hiding
 * means moving the panel far off screen.
 */
using UnityEngine;

public class EquipPropertyPanelUI : MonoBehaviour {
	public AudioClip EquipPutAudio;
	public AudioClip EquipOutAudio;
	
	public CharacterPanelUI myC_PanelUI;
	public WarningWindowUI WarningWindow;

	public UISprite Back;
	public BoxCollider HideBack;
	public UILabel EquipName;
	public UILabel EquipType;
	public UILabel NeedLevel;
	public UISprite Icon;
	public UISprite IconBack;
	public UILabel SellPriceUI;
	
	public UILabel FixedPropertyTitle;
	public UILabel FixedPropertyValue;
	
	public UILabel SecondPropertyTitle;
	public UILabel SecondPropertyValue;
	
	public UILabel Explain;
	
	public GameObject SellGa;
	public UILabel FitOutLabel;
	
	public Transform myUIRoot;
	
	private Equip AtEquip;
	private EquipFitOutUI myFitOutUI;
	private CharacterProperty myProperty;
	private CharacterKnapsack myKnapsack;
	
	void Start () {
		myFitOutUI = GameObject.Find("ControlScript").GetComponent<EquipFitOutUI>();
		myProperty = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
		gameObject.transform.localPosition = new Vector3(10000, 0, 0);
	}
	
	/// <summary>
	/// Display equipment property panel
	/// </summary>
	public void ShowEquipPropertyPanel(Equip myEquip) {
		// Pixels trimmed from the 500-pixel background for sections that are hidden or short.
		int HeightOff = 0;
		
		AtEquip = myEquip;
		
		// Parenting to the item and then zeroing the local position puts the panel on the item.
		// Reparenting to myUIRoot at the end keeps that world position.
		gameObject.transform.parent = myEquip.transform;
		gameObject.transform.localPosition = new Vector3(170, 0, 0);
		
		Color AtColor = Color.white;
		// Quality sets one colour used for the name, icon background and property text; an
		// unlisted quality stays white.
		switch(myEquip.EquipQuality) {
		case EquipQualityEnum.White:
			AtColor = new Color(1, 1, 1);
			break;
		case EquipQualityEnum.Blue:
			AtColor = new Color(0.19f, 0.39f, 1);
			break;
		case EquipQualityEnum.PurPle:
			AtColor = new Color(0.58f, 0.24f, 1);
			break;
		case EquipQualityEnum.Orange:
			AtColor = new Color(1, 0.62f, 0);
			break;
		case EquipQualityEnum.Red:
			AtColor = new Color(1, 0, 0);
			break;
		}
		
		gameObject.transform.localPosition = Vector3.zero;
		EquipName.text = ConvertNameItem.Instance.ConverAll(myEquip.EquipName);
		EquipName.color = AtColor;
		string AtEquipType = string.Empty;
		switch(myEquip.EquipType) {
		case EquipTypeEnum.Weapon:
			AtEquipType = "Weapon";
			break;
		case EquipTypeEnum.Jacket:
			AtEquipType = "Jacket";
			break;
		case EquipTypeEnum.Pants:
			AtEquipType = "Pants";
			break;
		case EquipTypeEnum.Shoes:
			AtEquipType = "Shoes";
			break;
		case EquipTypeEnum.Wristband:
			AtEquipType = "Wristband";			
			break;
		case EquipTypeEnum.Necklace:
			AtEquipType = "Necklace";			
			break;
		}
		
		EquipType.text = "Type：" + AtEquipType;
		NeedLevel.text = "Required Level：" + myEquip.EquipLevel;
		Icon.spriteName = myEquip.EquipSpriteIconName;
		IconBack.color = AtColor;
		SellPriceUI.text = "Sale price：" + myEquip.SellPrice.ToString();
		
		FixedPropertyTitle.color = AtColor;
		FixedPropertyValue.text = string.Empty;
		FixedPropertyValue.color = AtColor;
		// Fixed properties are written one per line with no trailing newline. Percentage stats are
		// scaled by 100 with two decimals and a percent sign, so 0.05 becomes "5.00%".
		for (int i = 0; i < myEquip.EquipFixedPropertyName.Length; i++) {
			FixedPropertyValue.text += myEquip.ConvertPropertyName(myEquip.EquipFixedPropertyName[i]) + "：";
			
			// Determine the type
			var myValue = myEquip.EquipFixedPropertyValue[i];
			bool IsFloat = myEquip.PropertyIsFloat(myEquip.EquipFixedPropertyName[i].ToString());
			
			// Placement Property Value 
			myValue *= (IsFloat ? 100 : 1);
				
			// Set up a property string
			FixedPropertyValue.text += myValue.ToString((IsFloat ? "f2" : "f0"));
				
			if (IsFloat) {
				FixedPropertyValue.text += "%";
			}

			if (i != myEquip.EquipFixedPropertyName.Length - 1) {
				FixedPropertyValue.text += '\n';
			}
		}
		
		// Secondary properties appear for every quality other than White and Blue.
		if (myEquip.EquipQuality != EquipQualityEnum.White && 
			myEquip.EquipQuality != EquipQualityEnum.Blue) {
			SecondPropertyTitle.gameObject.SetActive(true);
			SecondPropertyTitle.color = AtColor;
			
			SecondPropertyValue.text = string.Empty;
			SecondPropertyValue.color = AtColor;
			int i = 0;
			for (i = 0; i < myEquip.EquipSecondPropertyName.Length; i++) {
				SecondPropertyValue.text += myEquip.ConvertPropertyName(myEquip.EquipSecondPropertyName[i]) + "：";
				
				// Determine the type
				var myValue = myEquip.EquipSecondPropertyValue[i];
				bool IsFloat = myEquip.PropertyIsFloat(myEquip.EquipSecondPropertyName[i].ToString());
				
				// Placement Property Value 
				myValue *= (IsFloat ? 100 : 1);
				
				// Set up a property string
				SecondPropertyValue.text += myValue.ToString((IsFloat ? "f2" : "f0"));
				
				if (IsFloat) {
					SecondPropertyValue.text += "%";
				}

				if (i != myEquip.EquipSecondPropertyName.Length - 1) {
					SecondPropertyValue.text += '\n';
				}
			}
			// Pads the list out to five lines, and each missing line trims 24 pixels. With two
			// properties the loop runs for i = 2, 3 and 4, so HeightOff grows by 72.
			while(i++ < 5) {
				SecondPropertyValue.text += '\n';
				HeightOff += 24;
			}
		} else {
			SecondPropertyTitle.gameObject.SetActive(false);
			// Without the secondary section, 150 pixels are trimmed.
			HeightOff += 150;
		}
		
		Explain.text = myEquip.Explain;
		// Only weapons show the explanation text. Other types hide it and trim 110 more pixels, so
		// a White non-weapon gets a background 500-260 = 240 high.
		if (myEquip.EquipType != EquipTypeEnum.Weapon) {
			Explain.gameObject.SetActive(false);
			HeightOff += 110;
		} else {
			Explain.gameObject.SetActive(true);
		}
		// An equipped item cannot be sold, and the action button switches between equipping and
		// removing.
		SellGa.gameObject.SetActive(myEquip.IsFitOut ? false : true);
		FitOutLabel.text = myEquip.IsFitOut ? "Remove" : "Equip";
		
		Back.SetDimensions(280, 500-HeightOff);
		
		gameObject.transform.parent = myUIRoot;
		HideBack.size = new Vector3(Back.localSize.x, Back.localSize.y, 0);
	}
	
	/// <summary>
	/// Load equipment in the body
	/// </summary>
	public void FitOutIsPutEquip() {
		
		myKnapsack.GetEquipItem(AtEquip.EquipType, AtEquip.EquipID).IsFitOut = false;

		if (!AtEquip.IsFitOut) {
			
			// An equal level is allowed; a higher requirement shows a warning and closes the panel
			// without equipping.
			if (AtEquip.EquipLevel > myProperty.C_property.Level) {
				WarningWindow.ShowWindow("Warning", "Character level is insufficient!");
				gameObject.transform.localPosition = new Vector3(10000, 0, 0);
				return;
			}
			
			// Play audio
			Camera.main.audio.PlayOneShot(EquipPutAudio);
			
			// Equip on the character
			myFitOutUI.EquipFitOut(AtEquip);
			
			// Switch status
			myKnapsack.GetEquipItem(AtEquip.EquipType, AtEquip.EquipID).IsFitOut = true;
		} else {
			
			Camera.main.audio.PlayOneShot(EquipOutAudio);
			
			myFitOutUI.EquipUnloadOut(AtEquip);
		}

		gameObject.transform.localPosition = new Vector3(10000, 0, 0);
		
		// Equipping and removing change stats, so the character panel is redrawn.
		myC_PanelUI.UpdatePropertyUI();
	}
	
	/// <summary>
	/// Sell equipment
	/// </summary>
	public void SaleEquip() {
		Messenger.Broadcast<int>("AddGold", AtEquip.SellPrice);
		// The knapsack entry is removed by type and id before the item's GameObject is destroyed.
		myKnapsack.DelEquip(AtEquip.EquipType, AtEquip.EquipID);
		Destroy(AtEquip.gameObject);
		HideEquipPropertyPanel();
	}
	
	public void HideEquipPropertyPanel() {
		gameObject.transform.localPosition = new Vector3(10000, 0, 0);
	}
}
