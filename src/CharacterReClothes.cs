using UnityEngine;

public class CharacterReClothes : MonoBehaviour {
	[HideInInspector] public GameObject AtCharacterPrefab;
	[HideInInspector] public GameObject AtCharacterWeaponModel;

	private CharacterProperty myProperty;
	
	//the at character 6 prefab index
	private int atCharacterIndex;
	public int AtCharacterIndex {
		get { return atCharacterIndex;}
		set {
			atCharacterIndex = value;

			//change the model
			UpdateCharacterModel();
		}
	}

	private AtCharacterTypeEnum atCharacterType;
	public AtCharacterTypeEnum AtCharacterType {
		get { return atCharacterType;}
		set {
			//change the type
			atCharacterType = value;
			GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().CharacterType = value;

			//change the model
			UpdateCharacterModel();
		}
	}
	
	//the Hair index
	private int hairModelIndex;
	public int HairModelIndex {
		get { return hairModelIndex;}
		set {
			hairModelIndex = value;
			if(hairModelIndex > 4)
				hairModelIndex = 0;
			if(hairModelIndex < 0)
				hairModelIndex = 4;

			//change the model
			UpdateCharacterModel();
		}
	}
	
	//the Hair texture index
	private int hairTextureIndex;
	public int HairTextureIndex {
		get { return hairTextureIndex;}
		set {
			hairTextureIndex = value;
			if(hairTextureIndex > 5)
				hairTextureIndex = 0;
			if(hairTextureIndex < 0)
				hairTextureIndex = 5;

			//change the model
			UpdateCharacterModel();
		}
	}

	// Use this for initialization
	void Start () {
		myProperty = GetComponent<CharacterProperty>();

		//Orange Change Hair and Body
		Equip myEquip = myProperty.GetEquip(EquipTypeEnum.Weapon);

		//Orange Change it
		if(myEquip.EquipID != 0) {
			if(myEquip.EquipQuality == EquipQualityEnum.Orange) {
				hairTextureIndex = myEquip.EquipLevel / 10;

				//remmeber the texture change equie LV10 for body change
				if(myEquip.EquipLevel == 10)
					AtCharacterIndex = 1;
			}
		}else
			AtCharacterIndex = 0;

		//init others
		AtCharacterType = myProperty.CharacterType;
		HairModelIndex = 0;
		HairTextureIndex = hairTextureIndex;
		UpdateWeaponModel(0,EquipQualityEnum.White);
	}

	//use select shapes and the last edit
	public void UpdateModelSelect(int id) {
		//change the character index
		AtCharacterIndex = id;

		//init others
		AtCharacterType = myProperty.CharacterType;
		HairModelIndex = 0;
		HairTextureIndex = 0;
		UpdateWeaponModel(0,EquipQualityEnum.White);
	}

	//-----------------------------------------------------
	//change the model and texture
	//-----------------------------------------------------
	//change Hair model
	public Mesh GetHairMesh () {
		string path = "CharacterModel/";
		switch(AtCharacterType) {
		case AtCharacterTypeEnum.MJK_Man:
			path  += "MJK_Man/HairModel/HairModel" + HairModelIndex.ToString();
			break;
		case AtCharacterTypeEnum.MJK_Woman:
			path  += "MJK_Woman/HairModel/HairModel" + HairModelIndex.ToString();
			break;
		case AtCharacterTypeEnum.SJS_Man:
			path  += "SJS_Man/HairModel/HairModel" + HairModelIndex.ToString();
			break;
		case AtCharacterTypeEnum.SJS_Woman:
			path  += "SJS_Woman/HairModel/HairModel" + HairModelIndex.ToString();
			break;
		}

		//GetModel
		GameObject myModel = Resources.Load(path,typeof(GameObject)) as GameObject;
		return myModel.GetComponent<MeshPrefab>().mesh;
	}
	//change Hair Texture
	public Texture2D GetHairTexture () {
		string path = "CharacterModel/";
		switch(AtCharacterType) {
		case AtCharacterTypeEnum.MJK_Man:
			path  += "MJK_Man/HairTexture/HairTexture" + HairModelIndex.ToString() + "_" + hairTextureIndex.ToString();
			break;
		case AtCharacterTypeEnum.MJK_Woman:
			path  += "MJK_Woman/HairTexture/HairTexture" + HairModelIndex.ToString() + "_" + hairTextureIndex.ToString();
			break;
		case AtCharacterTypeEnum.SJS_Man:
			path  += "SJS_Man/HairTexture/HairTexture" + HairModelIndex.ToString() + "_" + hairTextureIndex.ToString();
			break;
		case AtCharacterTypeEnum.SJS_Woman:
			path  += "SJS_Woman/HairTexture/HairTexture" + HairModelIndex.ToString() + "_" + hairTextureIndex.ToString();
			break;
		}

		//GetModel
		return Resources.Load(path,typeof(Texture2D)) as Texture2D;
	}

	//change Weapon Model
	public void UpdateWeaponModel (int LV,EquipQualityEnum myQuality) {
		string path = "CharacterModel/Weapon/Common/"; 
		if(LV == 0) {
			path += "Weapon0";
		}else if(myQuality == EquipQualityEnum.Orange) {
			path =  "CharacterModel/Weapon/Orange/" + 
				"Weapon" + (LV/10).ToString();
		}else {
			path +=	"Weapon" + (LV/5).ToString();
		}


		//GetModel
		AtCharacterWeaponModel = Resources.Load(path,typeof(GameObject)) as GameObject;

		//update the characterModel
		UpdateCharacterModel();

		//if has the character it update the weapon
		if(myProperty.CharacterPrefab != null)
			myProperty.CharacterPrefab.GetComponent<CharacterAutoReClothes>().SetCharacterWeaponModel(AtCharacterWeaponModel);
	}

	//change character model
	private void UpdateCharacterModel() {
		string path = "CharacterModel/" + AtCharacterType.ToString() + "/" + 
			AtCharacterType.ToString() + AtCharacterIndex.ToString();

		//GetModel
		AtCharacterPrefab = Resources.Load(path,typeof(GameObject)) as GameObject;
	}
}
