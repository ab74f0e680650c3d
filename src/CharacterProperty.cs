using UnityEngine;

public class CharacterProperty : MonoBehaviour {
	//the prefab
	[HideInInspector] public GameObject CharacterPrefab;

	private AtCharacterTypeEnum characterType;	//the Character Type
	[HideInInspector] public AtCharacterTypeEnum CharacterType {
		get { return characterType;}
		set {
			characterType = value;
			//Save the CharacterType
			PlayerPrefs.SetInt("CharacterType",(int)value);}
	}

	//the gold
	private int gold;
	public int Gold {
		get {return gold;}
		set { gold = value;
			//the gold can't less than 0
			if(gold < 0)
				gold = 0;

			//Update Character UI
			if(Application.loadedLevelName == "GamePrepare") {
				Messenger.Broadcast<int>("UpdateCharacterGold",gold);
			}

			//Save the CharacterGold
			PlayerPrefs.SetInt("CharacterGold",gold);
		}
	}

	//the Character Property
	[HideInInspector] public BaseProperty C_property = new BaseProperty();

	//the rate of Level provided to the BaseProperty
	private float[] propertyLevelRate = {0.76f,0.47f,0.62f,0.82f,0.52f};
	
	//the character Skill
	private bool[] CharacterSkill = new bool[System.Enum.GetValues(typeof(CharacterSkillEnum)).Length];
	
	//the Character Equip
	private Equip[] CharacterEquip = new Equip[System.Enum.GetValues(typeof(EquipTypeEnum)).Length];
	[HideInInspector] public bool[] IsCharacterEquip = new bool[System.Enum.GetValues(typeof(EquipTypeEnum)).Length];
	
	void Start () {
		//register the Message
		Messenger.AddListener<int>("AddGold",AddGold);
		Messenger.AddListener<int>("AddExp",AddExp);
		Messenger.AddListener<int>("AddHP",AddHP);
		Messenger.AddListener<int>("ReduceHP",ReduceHP);
		Messenger.AddListener<int>("AddMP",AddMP);
		Messenger.AddListener<int>("ReduceMP",ReduceMP);
		Messenger.AddListener<int>("ReduceGold",ReduceGold);
		Messenger.AddListener<Equip>("OutEquip",OutEquip);
		Messenger.AddListener<Equip>("UnfixEquip",UnfixEquip);

		//Save and Load the charcaterProperty 
		//|Initialize the base Property
		C_property.InitializeProperty(PlayerPrefs.GetInt("CharacterLevel",1),propertyLevelRate);

		//the player once operation
		if(PlayerPrefs.GetString("OneOperation",string.Empty) == string.Empty) {
			Gold = 2000;
			PlayerPrefs.SetString("Skill1","Yes");
			PlayerPrefs.SetString("Skill2","Yes");
			PlayerPrefs.SetString("Skill1IsShortcuts","Skill1");
			PlayerPrefs.SetString("Skill2IsShortcuts","Skill2");
		}

		//learn Skill
		for(int i = 0;i < CharacterSkill.Length; ++i) 
			CharacterSkill[i] = PlayerPrefs.GetString(((CharacterSkillEnum)i).ToString(),string.Empty)=="Yes" ? true : false;

		//Character type
		CharacterType = (AtCharacterTypeEnum) PlayerPrefs.GetInt("CharacterType",0);

		//the gold
		Gold = PlayerPrefs.GetInt("CharacterGold",0);

		//Update the Exp
		C_property.AddExp(PlayerPrefs.GetInt("CurExp",0));
	}

	//learn Skill
	public void LearnSkill(CharacterSkillEnum myskill) {
		//your skill learn
		CharacterSkill[(int)myskill] = true;
		
		//save the skill
		PlayerPrefs.SetString(myskill.ToString(),"Yes");
	}

	public bool IsLearnSkill(CharacterSkillEnum myskill) {
		return CharacterSkill[(int)myskill];
	}


	//Gold
	//|add the gold
	public void AddGold (int val) {
		Gold += Mathf.Abs(val);
	}
	//|reduce the gold
	public void ReduceGold (int val) {
		Gold -= Mathf.Abs(val);
	}
	
	
	//HP and MP
	public void AddHP (int val) {
		C_property.CurHp += Mathf.Abs(val);
	}
	public void ReduceHP (int val) {
		//if val <= 0,the character is Attacked,but the value is HandProperty or Equiping,so the value is si shi
		if(val <= 0)
			val = Random.Range(0,10);
		
		C_property.CurHp -= Mathf.Abs(val);
	}
	public void AddMP (int val) {
		C_property.CurMp += Mathf.Abs(val);
	}
	public void ReduceMP (int val) {
		C_property.CurMp -= Mathf.Abs(val);
	}

	//Exp
	public void AddExp (int val) {
		C_property.AddExp(Mathf.Abs(val));

		//if AddExp in the Level Scene Display it
		if(Application.loadedLevelName == "Level")
			Messenger.Broadcast<string>("AddInfo","Add " + Mathf.Abs(val).ToString() + " EXP");
	}

	//Equip
	//|Get a part Character Equip
	public Equip GetEquip(EquipTypeEnum myType) {
		if(IsCharacterEquip[(int)myType])
			return CharacterEquip[(int)myType];
		
		return new Equip();
	}

	//|Get the ,Equip out
	public void OutEquip(Equip myEquip) {
		//if something in it
		if(IsCharacterEquip[(int)myEquip.EquipType]) {
			//get the fitOut Equip in the cParty
			EquipTypeEnum type = CharacterEquip[(int)myEquip.EquipType].EquipType;
			int id = CharacterEquip[(int)myEquip.EquipType].EquipID;

			//chagne the knapsac isFitOut property
			gameObject.GetComponent<CharacterKnapsack>().GetEquipItem(type,id).IsFitOut = false;
		}

		//r|eassign the cEquip
		CharacterEquip[(int)myEquip.EquipType] = new Equip();
		CharacterEquip[(int)myEquip.EquipType].AssignEquip(myEquip);	

		//in the knapsac it is equiped
		gameObject.GetComponent<CharacterKnapsack>().GetEquipItem(myEquip.EquipType,myEquip.EquipID).IsFitOut = true;

		//charcater is fit out
		IsCharacterEquip[(int)myEquip.EquipType] = true;

		//reclothes Character
		if(myEquip.EquipType == EquipTypeEnum.Weapon) {
			Equip weaponEquip = GetEquip(EquipTypeEnum.Weapon);
			gameObject.GetComponent<CharacterReClothes>().UpdateWeaponModel(weaponEquip.EquipLevel,weaponEquip.EquipQuality);
		}

		//update charcater property
		UpdateEquipProperty();
	}
	//|Unfix the Equip
	public void UnfixEquip(Equip myEquip) {
		CharacterEquip[(int)myEquip.EquipType].IsFitOut = false;
		CharacterEquip[(int)myEquip.EquipType] = null;
		IsCharacterEquip[(int)myEquip.EquipType] = false;

		//update charcater property
		UpdateEquipProperty();
	}

	//|Update Property
	private void UpdateEquipProperty() {
		//|first let the equip property in base property to zero
		foreach(BasePropertyEnum myEnum in System.Enum.GetValues(typeof(BasePropertyEnum))) {
			C_property.SetEquipBasePropertyValue(myEnum,0);
		}
		foreach(SecondPropertyEnum myEnum in System.Enum.GetValues(typeof(SecondPropertyEnum))) {
			C_property.SetEquipSecondPropertyValue(myEnum,0);
		}

		//|second upadate the equip property value in Chrarcater Property
		for(int i = 0; i < CharacterEquip.Length;++i) {
			//if this item is fitOut
			if(IsCharacterEquip[i]) {
				//add fixed Property
				for(int j = 0; j < CharacterEquip[i].EquipFixedPropertyName.Length;++j) {
					addEquipProperty(i,j,"Fixed");
				}
				//if this itme is not Common | uncommon,add the secondProperty
				if(CharacterEquip[i].EquipQuality != EquipQualityEnum.White &&  
				   CharacterEquip[i].EquipQuality != EquipQualityEnum.Blue) {
					for(int j = 0; j < CharacterEquip[i].EquipSecondPropertyName.Length;++j) {
						addEquipProperty(i,j,"Second");
					}
				}
			}
		}
	}

	//|add the Equip property accoring the PropertyName and Value
	private void addEquipProperty(int EquipIndex,int Propertyindex,string FixedOrSecond) {
		string myPropertyName = string.Empty;
		float myPropertyValue = 0;

		if(FixedOrSecond == "Fixed") {
			myPropertyName = CharacterEquip[EquipIndex].EquipFixedPropertyName[Propertyindex];
			myPropertyValue = CharacterEquip[EquipIndex].EquipFixedPropertyValue[Propertyindex];
		}else if(FixedOrSecond == "Second") {
			myPropertyName = CharacterEquip[EquipIndex].EquipSecondPropertyName[Propertyindex];
			myPropertyValue = CharacterEquip[EquipIndex].EquipSecondPropertyValue[Propertyindex];
		}

		if(myPropertyName == BasePropertyEnum.Consituion.ToString() || 
		   myPropertyName == BasePropertyEnum.Might.ToString() ||
		   myPropertyName == BasePropertyEnum.Nimbleness.ToString() ||
		   myPropertyName == BasePropertyEnum.Willpower.ToString() ||
		    myPropertyName == BasePropertyEnum.Wit.ToString()) {
			C_property.Add_EquipBasePropertyValue((BasePropertyEnum)System.Enum.Parse(typeof(BasePropertyEnum), myPropertyName),(int)myPropertyValue);
		}else{
			C_property.Add_EquipSecondPropertyValue((SecondPropertyEnum)System.Enum.Parse(typeof(SecondPropertyEnum), myPropertyName),myPropertyValue);
		}
	}
}
