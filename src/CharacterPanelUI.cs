/*
 * Fills the character panel from the character's CharacterProperty. Start finds that component and
 * draws once, and UpdatePropertyUI can be called again to redraw after stats change. It writes the
 * class name, logo, level, HP, MP, experience and the five base stats. Each secondary stat is then
 * formatted through TransitionStr, which uses PropertyIsFloat to decide whether the value is shown
 * as a percentage or as a whole number.
 */
using UnityEngine;

public class CharacterPanelUI : MonoBehaviour {
	public UISprite CharacterLogo;
	public UILabel CharacterTypeAndLevelLabel;
	public UILabel HPLabel;
	public UILabel MPLabel;
	public UILabel EXPLabel;
	public UIProgressBar ExpBar;
	public UILabel MightLabel;
	public UILabel WitLabel;
	public UILabel NimblenessLabel;
	public UILabel ConsituionLabel;
	public UILabel WillpowerLabel;
	public UILabel BJLabel;
	public UILabel HBLabel;
	public UILabel MZLabel;
	public UILabel GJLLabel;
	public UILabel FYLLabel;
	public UILabel PTGJSDLabel;
	public UILabel YDSDLabel;
	public UILabel HPHFSDLabel;
	public UILabel MPHFSDLabel;
	
	private CharacterProperty myProperty;
	
	void Start() {
		
		myProperty = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		UpdatePropertyUI();
	}
	
	public void UpdatePropertyUI() {
		
		// A character type not covered by the switch leaves the class name empty and the logo
		// sprite unchanged.
		string AtCharacterType = string.Empty;
		
		switch (myProperty.CharacterType) {
			case AtCharacterTypeEnum.MJK_Man:
				AtCharacterType = "Chibi Knight";
				CharacterLogo.spriteName = "CharacterLogo1";
				break;
			case AtCharacterTypeEnum.MJK_Woman:
				AtCharacterType = "Chibi Assassin";
				CharacterLogo.spriteName = "CharacterLogo2";
				break;
			case AtCharacterTypeEnum.SJS_Man:
				AtCharacterType = "Dragon Knight";
				CharacterLogo.spriteName = "CharacterLogo1";
				break;
			case AtCharacterTypeEnum.SJS_Woman:
				AtCharacterType = "Assassin";
				CharacterLogo.spriteName = "CharacterLogo2";
				break;
		}
		
		// The level prefixes the class name, for example "LV5 Dragon Knight".
		CharacterTypeAndLevelLabel.text = "LV" + myProperty.C_property.Level.ToString() + " " + AtCharacterType;
		HPLabel.text = myProperty.C_property.CurHp + "/" + myProperty.C_property.MaxHp;
		MPLabel.text = myProperty.C_property.CurMp + "/" + myProperty.C_property.MaxMp;
		EXPLabel.text = myProperty.C_property.CurExp + "/" + myProperty.C_property.MaxExp;
		// This is the fraction of the level's experience reached; 30 of 120 fills the bar to 0.25.
		ExpBar.value = (float)myProperty.C_property.CurExp / (float)myProperty.C_property.MaxExp;
		
		MightLabel.text = "Strength：" + myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Might);
		WitLabel.text = "Intelligence ：" + myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Wit);
		NimblenessLabel.text = "Agility：" + myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Nimbleness);
		ConsituionLabel.text = "Vitality：" + myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Consituion);
		WillpowerLabel.text = "Endurance：" + myProperty.C_property.GetBasePropertyValue(BasePropertyEnum.Willpower);
		// Each secondary stat passes its enum name so TransitionStr can choose its format.
		BJLabel.text = "Critical：" + TransitionStr(SecondPropertyEnum.BJ.ToString(), 
			myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.BJ));
		HBLabel.text = "Evasion：" + TransitionStr(SecondPropertyEnum.HB.ToString(), 
			myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.HB));
		MZLabel.text = "Accuracy：" + TransitionStr(SecondPropertyEnum.MZ.ToString(), 
			myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.MZ));
		GJLLabel.text = "Akt：" + TransitionStr(SecondPropertyEnum.GJL.ToString(), 
			myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.GJL));
		FYLLabel.text = "Armor：" + TransitionStr(SecondPropertyEnum.FYL.ToString(), 
			myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.FYL));
		PTGJSDLabel.text = "Attack Speed：" + TransitionStr(SecondPropertyEnum.PTGJSD.ToString(), 
			myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.PTGJSD));
		YDSDLabel.text = "Speed：" + TransitionStr(SecondPropertyEnum.YDSD.ToString(), 
			myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.YDSD));
		HPHFSDLabel.text = "HP Regen / Minute：" + TransitionStr(SecondPropertyEnum.HPHFSD.ToString(), 
			myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.HPHFSD));
		MPHFSDLabel.text = "MP Regen / Minute：" + TransitionStr(SecondPropertyEnum.MPHFSD.ToString(), 
			myProperty.C_property.GetSecondPropertyValue(SecondPropertyEnum.MPHFSD));
	}
	
	/// <summary>
	/// Str conversion
	/// </summary>
	private string TransitionStr(string P_name, float ValueStr) {
		// Turns a stat value into label text. Percentage stats are multiplied by 100 and given two
		// decimals plus a percent sign; others are rounded to a whole number. BJ at 0.125 becomes
		// "12.50%", and GJL at 42.6 becomes "43".
		string myStr = string.Empty;
		// Determine the type
		bool IsFloat = PropertyIsFloat(P_name.ToString());
	
		// Placement Property Value 
		ValueStr *= (IsFloat ? 100 : 1);
	
	
		// Set up a property string
		myStr += ValueStr.ToString((IsFloat ? "f2" : "f0"));
	
		if (IsFloat) {
			myStr += "%";
		}

		return myStr;
	}
	
	/// <summary>
	/// Property is float
	/// </summary>
	public bool PropertyIsFloat(string P_name) {
		// Only BJ, HB, MZ, PTGJSD and YDSD count as fractional. Any other name, including GJL,
		// FYL, HPHFSD and MPHFSD, returns false and is shown as a whole number. Names are compared
		// as enum member strings, so callers pass the enum's ToString.
		if (P_name == SecondPropertyEnum.BJ.ToString() || P_name == SecondPropertyEnum.HB.ToString() || P_name == SecondPropertyEnum.MZ.ToString() || P_name == SecondPropertyEnum.PTGJSD.ToString() || P_name == SecondPropertyEnum.YDSD.ToString()) {
			return true;
		}
		return false;
	}
}
