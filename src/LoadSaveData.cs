/*
 * Persists the player's equipment in PlayerPrefs as one LitJson string per item, keyed by type
 * name plus ID (such as "Weapon3"), next to a "<type>Size" count per type. Awake opens the
 * equipment spreadsheet, finds the character's property and knapsack components, and registers
 * Messenger listeners for save, update and delete. It then loads every stored item into the
 * knapsack, deletes all per-item keys, and writes the knapsack's items back. The serializer and
 * parser use the same field names, so both must change together.
 */
using System.Globalization;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using LitJson;
using System;

public class LoadSaveData : MonoBehaviour
{  
	//属性
	CharacterProperty myProperty;
	//背包
	CharacterKnapsack myKnapsack;
	
	
	//武器个数
	int WeaponSize;
	//武器编号
	int WeaponIndex;
	
	//上装个数
	int JacketSize;
	//上装编号
	int JacketIndex;
	
	//下装个数
	int PantsSize;
	//下装编号
	int PantsIndex;
	
	//鞋子个数
	int ShoesSize;
	//鞋子编号
	int ShoesIndex;
	
	//护腕个数
	int WristbandSize;
	//护腕编号
	int WristbandIndex;
	
	//项链个数
	int NecklaceSize;
	//项链编号
	int NecklaceIndex;
	
	/// <summary>
	/// The order is required: items must be read before their keys are deleted, and keys must be
	/// cleared before rewriting, because each item is written back under the ID returned by
	/// AddEquip rather than its old key.
	/// </summary>
	void Awake()
	{
		ExcelRead.OpenExcel("装备策划");
		myProperty=GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		myKnapsack=GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
		//监听装备数据的保存、更新与删除
		Messenger.AddListener<Equip>("SaveEquipData",SaveEquipData);
		Messenger.AddListener<Equip>("UpdateEquipDate",UpdateEquipDate);
		Messenger.AddListener<EquipTypeEnum,int>("DelEquipData",DelEquipData);
		LoadAnyEquiDataAddKnapsack();
		//该数据已经加载用户数据完善
		DelAnyEquipData();
		//最后我们需要将用户数据更新到系统中
		LoadAnyKnapsackEquipAddData();
	}
    
	//读取装备棕纤列表并加载到背包中
	void LoadAnyEquiDataAddKnapsack()
	{
		// Each index 0..n-1 is cast to EquipTypeEnum, so this relies on the enum's values running
		// consecutively from zero; the cast's name forms keys like "WeaponSize", matching
		// SaveEquipData.
		for(int i=0;i<Enum.GetValues(typeof(EquipTypeEnum)).Length;i++)
		{
			int size=PlayerPrefs.GetInt(((EquipTypeEnum)i)+"Size",0);
			if(size>0)
			{   
				// Keys can have gaps after deletions, so key counts up from 1 and skips empty
				// entries until size items are found: with size 2 and items at keys 1 and 3, key 2
				// is skipped and the loop ends after key 3.
				int Count=1;
				int key=1;
				//为了找到字段我们必须暴力枚举
				while(Count<=size)
				{
					string str=PlayerPrefs.GetString(((EquipTypeEnum)i)+""+key,string.Empty);
					if(str==string.Empty)
					{
						key++;
						continue;
					}
					// Each parsed item takes a new ID from AddEquip in place of its stored one,
					// and worn items are applied to the character through OutEquip.
					Equip mEquip=ParseEquipSerializeData(str);
                    //添加到背包
					mEquip.EquipID=myKnapsack.AddEquip(mEquip);
					if(mEquip.IsFitOut)
					{
                     myProperty.OutEquip(mEquip);
						//穿上
					}
					
					Count++;
					key++;
				}
			}
		}
		//第一次运行游戏时记录标记
		if(PlayerPrefs.GetString("OneOperation",string.Empty)==string.Empty)
		{
			// Written only when absent, so the flag marks that the game has run at least once.
			PlayerPrefs.SetString("OneOperation","Yes");
		}
	}
	
	//读取完数据后将所有装备数据删除
	void DelAnyEquipData()
	{   
		// Uses the same gap-skipping scan as loading and removes each item key it finds; the
		// "<type>Size" counts stay in place.
		for(int i=0;i<Enum.GetValues(typeof(EquipTypeEnum)).Length;i++)
		{
			int size=PlayerPrefs.GetInt(((EquipTypeEnum)i)+"Size",0);
			if(size>0)
			{   
				int Count=1;
				int key=1;
				//为了找到字段我们必须暴力枚举
				while(Count<=size)
				{
					string str=PlayerPrefs.GetString(((EquipTypeEnum)i)+""+key,string.Empty);
					if(str==string.Empty)
					{
						key++;
						continue;
					}
					PlayerPrefs.DeleteKey(((EquipTypeEnum)i)+""+key);
					Count++;
					key++;
				}
			}
		}
	}
	
	//将背包的装备列表加入玩家数据中
	void LoadAnyKnapsackEquipAddData()
	{
		for(int i=0;i<Enum.GetValues(typeof(EquipTypeEnum)).Length;i++)
		{
			// A null list for a type is skipped; each item is written under its type name plus its
			// knapsack-assigned EquipID.
			List<Equip> tempList=myKnapsack.GetEquipList((EquipTypeEnum)i);
			if(tempList!=null)
			{
				for(int j=0;j<tempList.Count;j++)
				{  
					string temp=CreateEquipSerializeData(tempList[j]);
					//得到编码字符串，进行数据持久化
					//==注意==要数据区分
					PlayerPrefs.SetString(((EquipTypeEnum)i).ToString()+tempList[j].EquipID,temp);
				}
			}
		}
	}

	//保存装备数据
	public void SaveEquipData(Equip myEquip)
	{  
		// Increments the type's in-memory count and index and stores the count under "<type>Size";
		// the item itself is keyed by EquipID, not by the index counted here.
		string temp=CreateEquipSerializeData(myEquip);
		int equipIndex=0;
		//记录不同类型装备数量与编号
		switch(myEquip.EquipType)
		{
		case EquipTypeEnum.Weapon:WeaponSize++;WeaponIndex++;equipIndex=WeaponIndex;
			PlayerPrefs.SetInt("WeaponSize",WeaponSize);break;
		case EquipTypeEnum.Jacket:JacketSize++;JacketIndex++;equipIndex=JacketIndex;
			PlayerPrefs.SetInt("JacketSize",JacketSize);break;
		case EquipTypeEnum.Pants:PantsSize++;PantsIndex++;equipIndex=PantsIndex;
			PlayerPrefs.SetInt("PantsSize",PantsSize);break;
		case EquipTypeEnum.Shoes:ShoesSize++;ShoesIndex++;equipIndex=ShoesIndex;
			PlayerPrefs.SetInt("ShoesSize",ShoesSize);break;
		case EquipTypeEnum.Wristband:WristbandSize++;WristbandIndex++;equipIndex=WristbandIndex;
			PlayerPrefs.SetInt("WristbandSize",WristbandSize);break;
		case EquipTypeEnum.Necklace:NecklaceSize++;NecklaceIndex++;equipIndex=NecklaceIndex;
			PlayerPrefs.SetInt("NecklaceSize",NecklaceSize);break;
		}
		
		//最后一个js字段存储
		PlayerPrefs.SetString(myEquip.EquipType.ToString()+myEquip.EquipID,temp);
	}
	
	//更新装备数据
	public void UpdateEquipDate(Equip myEquip)
	{
		// Rewrites only an item already stored under its type and ID; an unknown item is not
		// added.
		if(PlayerPrefs.GetString(myEquip.EquipType.ToString()+myEquip.EquipID.ToString(),string.Empty)!=string.Empty)
		{
			string temp=CreateEquipSerializeData(myEquip);
			PlayerPrefs.SetString(myEquip.EquipType.ToString()+myEquip.EquipID.ToString(),temp);
		}
	}
	
	//删除装备
	public void DelEquipData(EquipTypeEnum myType,int id)
	{
		// Removes the item key, then decrements the in-memory count and writes it back: a Weapon
		// count of 3 becomes 2 and "WeaponSize" is set to 2. A type outside the six cases writes 0
		// as its size.
		PlayerPrefs.DeleteKey(myType.ToString()+id);
		int  size=0;
		switch(myType)
		{
		case EquipTypeEnum.Weapon:
			size=--WeaponSize;
			break;
		case EquipTypeEnum.Jacket:
			size=--JacketSize;
			break;
		case EquipTypeEnum.Pants:
			size=--PantsSize;
			break;
		case EquipTypeEnum.Shoes:
			size=--ShoesSize;
			break;
		case EquipTypeEnum.Wristband:
			size=--WristbandSize;
			break;
		case EquipTypeEnum.Necklace:
			size=--NecklaceSize;
			break;
		}
		PlayerPrefs.SetInt(myType.ToString()+"Size",size);
	}
	
	
	
	//根据指定Json字符串得到给定的装备项
	//反序列化过程
	public Equip  ParseEquipSerializeData(string equipStr)
	{
		//换取Json数据格式
		JsonData myData=JsonMapper.ToObject(equipStr);
		Equip myEquip=new Equip();
		myEquip.EquipID=(int)myData["EquipID"];
		// Enums are stored by name and read back with Enum.Parse, so renaming an enum member stops
		// older saves from parsing.
		myEquip.EquipType=(EquipTypeEnum) System.Enum.Parse(typeof(EquipTypeEnum),(string)myData["EquipType"]);
		myEquip.EquipLevel=(int)myData["EquipLevel"];
		myEquip.EquipQuality=(EquipQualityEnum)System.Enum.Parse(typeof(EquipQualityEnum),(string)myData["EquipQuality"]);
		myEquip.EquipName=(string)myData["EquipName"];
		myEquip.EquipSpriteIconName=(string)myData["EquipSpriteIconName"];
		myEquip.Explain=(string)myData["Explain"];
		JsonData temp=myData["EquipFixedProperty"];
		//问题不会解析float类型这就比较麻烦
		//固定属性
		myEquip.EquipFixedPropertyName[0]=(string)temp[0]["EquipFixedPropertyName"];
		// Values are written as doubles; reading one back as JSON text through ToJson and parsing
		// it with the invariant culture turns it into a float.
		myEquip.EquipFixedPropertyValue[0]=float.Parse(temp[0]["EquipFixedPropertyValue"].ToJson(),CultureInfo.InvariantCulture);
		myEquip.EquipFixedPropertyName[1]=(string)temp[1]["EquipFixedPropertyName"];
		myEquip.EquipFixedPropertyValue[1]=float.Parse(temp[1]["EquipFixedPropertyValue"].ToJson(),CultureInfo.InvariantCulture);
		
		temp=myData["EquipSecondProperty"];
		
		// An empty secondary array leaves the secondary arrays unset, so an item saved with null
		// arrays loads back with null arrays.
		if(temp.Count>0)
		{
			myEquip.EquipSecondPropertyName=new string[temp.Count];
			myEquip.EquipSecondPropertyValue=new float[temp.Count];
			for(int i=0;i<temp.Count;i++)
			{
				myEquip.EquipSecondPropertyName[i]=(string)temp[i]["EquipSecondPropertyName"];
				myEquip.EquipSecondPropertyValue[i]=float.Parse(temp[i]["EquipSecondPropertyValue"].ToJson(),CultureInfo.InvariantCulture);
			}
		}
		
		myEquip.BuyPrice=(int)myData["BuyPrice"];
		myEquip.SellPrice=(int)myData["SellPrice"];
		myEquip.IsFitOut=(bool)myData["IsFitOut"];
		return myEquip;
	}

	
	
	//序列化构造Json格式数据
	public string CreateEquipSerializeData(Equip myEquip)
	{  
		
		// Writes one JSON object with the item's public stats; m_nameshowItem, EquitShopName and
		// the private roll fields are not stored, so ParseEquipSerializeData cannot restore them.
		StringBuilder sb=new StringBuilder();
		JsonWriter myWriter=new JsonWriter(sb);
		
		myWriter.WriteObjectStart();
		
		myWriter.WritePropertyName("EquipID");
		myWriter.Write(myEquip.EquipID);
		
		myWriter.WritePropertyName("EquipType");
		myWriter.Write(myEquip.EquipType.ToString());
		
		myWriter.WritePropertyName("EquipLevel");
		myWriter.Write(myEquip.EquipLevel);
		
		myWriter.WritePropertyName("EquipQuality");
		myWriter.Write(myEquip.EquipQuality.ToString());
		
		myWriter.WritePropertyName("EquipName");
		myWriter.Write(myEquip.EquipName);
		
		myWriter.WritePropertyName("EquipSpriteIconName");
		myWriter.Write(myEquip.EquipSpriteIconName);
		
		myWriter.WritePropertyName("Explain");
		// Appending string.Empty turns a null Explain into an empty string, so the parser's string
		// cast finds a string.
		myWriter.Write(myEquip.Explain+string.Empty);
		
		myWriter.WritePropertyName("EquipFixedProperty");
		myWriter.WriteArrayStart();
		
		myWriter.WriteObjectStart();
		myWriter.WritePropertyName("EquipFixedPropertyName");
		myWriter.Write(myEquip.EquipFixedPropertyName[0]);
		myWriter.WritePropertyName("EquipFixedPropertyValue");
		// Written through the double overload; the parser reads the number back as text and
		// converts it to float.
		myWriter.Write((double)myEquip.EquipFixedPropertyValue[0]);
		myWriter.WriteObjectEnd();
		
		myWriter.WriteObjectStart();
		myWriter.WritePropertyName("EquipFixedPropertyName");
		myWriter.Write(myEquip.EquipFixedPropertyName[1]);
		myWriter.WritePropertyName("EquipFixedPropertyValue");
		myWriter.Write((double)myEquip.EquipFixedPropertyValue[1]);
		myWriter.WriteObjectEnd();
		
		myWriter.WriteArrayEnd();
		
		myWriter.WritePropertyName("EquipSecondProperty");
		
		
		
		// The array is written even when empty, because the parser reads EquipSecondProperty
		// unconditionally.
		myWriter.WriteArrayStart();
		if(myEquip.EquipSecondPropertyName!=null)
		{
			for(int i=0;i<myEquip.EquipSecondPropertyName.Length;i++)
			{
				myWriter.WriteObjectStart();
				myWriter.WritePropertyName("EquipSecondPropertyName");
				myWriter.Write(myEquip.EquipSecondPropertyName[i]);
				myWriter.WritePropertyName("EquipSecondPropertyValue");
				myWriter.Write((double)myEquip.EquipSecondPropertyValue[i]);
				myWriter.WriteObjectEnd();
			}
		}
		myWriter.WriteArrayEnd();
		
		
		myWriter.WritePropertyName("BuyPrice");
		myWriter.Write(myEquip.BuyPrice);
		
		myWriter.WritePropertyName("SellPrice");
		myWriter.Write(myEquip.SellPrice);
		
		
		myWriter.WritePropertyName("IsFitOut");
		myWriter.Write(myEquip.IsFitOut);
		myWriter.WriteObjectEnd();
		
		return sb.ToString();
	}
}
