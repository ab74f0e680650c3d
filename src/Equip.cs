/*
 * Builds one randomly rolled piece of equipment from cells of the equipment spreadsheet read
 * through ExcelRead, and holds its stats for the rest of the game. InitEquip stores type, level
 * and quality, rolls a price and picks an icon name, then hands off to a per-type setter. Weapons
 * roll everything in SetWeapon, while the five other setters choose a name row and a column range
 * and then share SetAnyEquip. The private row and column fields carry state from a setter into
 * that shared roll, and AssignEquip copies a finished item, private fields included. Cell text of
 * the form "min~max" becomes a number through RandomMinMaxProperty.
 */
using System.Globalization;
using UnityEngine;

public class Equip : MonoBehaviour
{
	public int EquipID;
	
	public EquipTypeEnum EquipType;
	
	public int EquipLevel;
	
	public EquipQualityEnum EquipQuality;

	public string EquipName;
	
	public string m_nameshowItem;

	public string EquitShopName;

	public string EquipSpriteIconName;
	
	public string Explain;
	
	/// <summary>
	/// Paired by index with EquipFixedPropertyValue; both arrays have two slots, which the setters
	/// and the JSON writer fill and read as [0] and [1].
	/// </summary>
	public string[] EquipFixedPropertyName = new string[2];
	
	public float[] EquipFixedPropertyValue = new float[2];
	
	/// <summary>
	/// Paired by index with EquipSecondPropertyValue and sized to PropertySize when rolled; stays
	/// null for White and Blue weapons, which skip the secondary roll.
	/// </summary>
	public string[] EquipSecondPropertyName;
	
	public float[] EquipSecondPropertyValue;
	
	public int BuyPrice;

	public int SellPrice;
	
	/// <summary>
	/// True when the item is worn; LoadSaveData passes such items to CharacterProperty.OutEquip
	/// when it loads them.
	/// </summary>
	public bool IsFitOut;
	
	//附加属性个数
	private int PropertySize;
	
	//制定对应行数
	private int FixedIndexY;
	
	/// <summary>
	/// Inclusive range of sheet columns from which secondary properties, and for non-weapons the
	/// fixed ones too, are rolled; callers pass End+1 to Random.Range because its integer form
	/// excludes the upper bound.
	/// </summary>
	private int SecondPropertyIndexXBegin;
	
	private int SecondPropertyIndexXEnd;
	


	/// <summary>
	/// Order matters: the three fields are set first because SetPrice, SetIconName and the per-type
	/// setters all read them, and SellPrice can only be derived after SetPrice has produced
	/// BuyPrice. A type outside the six cases gets a price and an icon but no name or properties.
	/// </summary>
	public void InitEquip(EquipTypeEnum myEquipType,int MyEquipLevel,EquipQualityEnum MyEquipQuality)
	{  
		
		EquipType=myEquipType;

		EquipLevel=MyEquipLevel;
		
		EquipQuality=MyEquipQuality;
		
		SetPrice();
		
		SetIconName();
		
		// Half the buy price, truncated toward zero: a BuyPrice of 799 gives 399.
		SellPrice=(int)(BuyPrice*0.5f);
		
		switch(myEquipType)
		{
			case EquipTypeEnum.Weapon://武器
			     SetWeapon();
				 break;
			case EquipTypeEnum.Jacket://上装
			     SetJacket();
				 break;
			case EquipTypeEnum.Pants://下装
			     SetPants();
				 break;
			case EquipTypeEnum.Shoes://鞋子
			     SetShoes();
				 break;
			case EquipTypeEnum.Wristband://护腕
			     SetWristband();
				 break;
			case EquipTypeEnum.Necklace://项链
			     SetNecklace();
				 break;
		}
		

	}
		
	
	/// <summary>
	/// Fixed properties are copied slot by slot into this instance's own arrays, while secondary
	/// arrays are freshly allocated so the two items never share them; a null source array leaves
	/// this item's arrays as they were. m_nameshowItem is recomputed from the name rather than
	/// copied, and the private roll fields are copied too, which C# allows between instances of the
	/// same class.
	/// </summary>
	public void AssignEquip(Equip myEquip)
	{
		EquipID=myEquip.EquipID;
		
		EquipType=myEquip.EquipType;
		
		EquipLevel=myEquip.EquipLevel;
		
		EquipQuality=myEquip.EquipQuality;
		
		EquipName=myEquip.EquipName;
		m_nameshowItem = ConvertNameItem.Instance.ConverAll (myEquip.EquipName);
		
		EquipSpriteIconName=myEquip.EquipSpriteIconName;
		
		Explain=myEquip.Explain;

		for(int i=0;i<myEquip.EquipFixedPropertyName.Length;i++)
		{
			EquipFixedPropertyName[i]=myEquip.EquipFixedPropertyName[i];
		}

		for(int i=0;i<myEquip.EquipFixedPropertyValue.Length;i++)
		{
			EquipFixedPropertyValue[i]=myEquip.EquipFixedPropertyValue[i];
		}
		
		if(myEquip.EquipSecondPropertyName!=null)
		{
			EquipSecondPropertyName=new string[myEquip.EquipSecondPropertyName.Length];
			for(int i=0;i<myEquip.EquipSecondPropertyName.Length;i++)
			{
				EquipSecondPropertyName[i]=myEquip.EquipSecondPropertyName[i];
			}
		}

		if(myEquip.EquipSecondPropertyValue!=null)
		{
			EquipSecondPropertyValue=new float[myEquip.EquipSecondPropertyValue.Length];
			for(int i=0;i<myEquip.EquipSecondPropertyValue.Length;i++)
			{
				EquipSecondPropertyValue[i]=myEquip.EquipSecondPropertyValue[i];
			}
		}
		
		BuyPrice=myEquip.BuyPrice;
       
		SellPrice=myEquip.SellPrice;

		IsFitOut=myEquip.IsFitOut;
		

		PropertySize=myEquip.PropertySize;
		
		FixedIndexY=myEquip.FixedIndexY;
		
		SecondPropertyIndexXBegin=myEquip.SecondPropertyIndexXBegin;
		
		SecondPropertyIndexXEnd=myEquip.SecondPropertyIndexXEnd;

	}
    
	
	//根据我们的装备属性进行不同确定图片
	void SetIconName()
	{  
		// Exactly one branch matches. Non-orange armour uses the level and the type's integer
		// value, as in "20_" plus that value. Orange armour inserts a letter for the level band:
		// (char)65 is 'A', so level 20 gives 20/10-1+65 = 66, which is 'B'. Weapons use only the
		// band: level 23 non-orange gives CommonWeapon4, level 30 orange gives OrangeWeapon3.
		if(EquipType!=EquipTypeEnum.Weapon && EquipQuality!=EquipQualityEnum.Orange)
			{
			 EquipSpriteIconName=EquipLevel.ToString()+"_"+((int)EquipType);
			}
		if(EquipType!=EquipTypeEnum.Weapon && EquipQuality==EquipQualityEnum.Orange)
			{
				EquipSpriteIconName=EquipLevel.ToString()+"_"+(char)((EquipLevel/10-1)+65)+((int)EquipType);
			}
		if(EquipType==EquipTypeEnum.Weapon && EquipQuality!=EquipQualityEnum.Orange)
			{
			EquipSpriteIconName="CommonWeapon"+EquipLevel/5;
			}
		if(EquipType==EquipTypeEnum.Weapon && EquipQuality==EquipQualityEnum.Orange)
			{
			 EquipSpriteIconName="OrangeWeapon"+EquipLevel/10;
			}
	}
	
	//设置价格
	void SetPrice()
	{  
        // Integer Random.Range excludes its upper bound, so a level 10 White item costs 750 to
        // 799. Every quality other than White, Blue and PurPle falls into the last branch.
        if(EquipQuality==EquipQualityEnum.White)
		{
           BuyPrice=Random.Range(EquipLevel*55+200,EquipLevel*60+200);
		}
		else if(EquipQuality==EquipQualityEnum.Blue)
		{
           BuyPrice=Random.Range(EquipLevel*80+200,EquipLevel*90+200);
		}
		else if(EquipQuality==EquipQualityEnum.PurPle)
		{
			BuyPrice=Random.Range(EquipLevel*400+200,EquipLevel*450+200);
		}
		else 
		{
			BuyPrice=Random.Range(EquipLevel*500+200,EquipLevel*600+200);
		}
	}
	   
	//设置武器
	
	void SetWeapon()
	{
		// Each quality picks the weapon's row and two fixed-value columns: a White level 12 weapon
		// reads row 12/5+1 = 3 at columns 4 and 7. Orange and Red use row level/10+20 and also set
		// a four-column secondary range with 4 or 5 rolls.
		int equipXFixed1=0;
		int equipXFixed2=0;
		
		if(EquipQuality==EquipQualityEnum.White)
		{
			equipXFixed1=4;
			equipXFixed2=7;
			FixedIndexY=EquipLevel/5+1;
		}
		else if(EquipQuality==EquipQualityEnum.Blue)
		{
			equipXFixed1=5;
			equipXFixed2=8;
			FixedIndexY=EquipLevel/5+1;
		}
		else if (EquipQuality==EquipQualityEnum.PurPle)
		{
			equipXFixed1=6;
			equipXFixed2=9;
			FixedIndexY=EquipLevel/5+1;
			
			SecondPropertyIndexXBegin=10;
			SecondPropertyIndexXEnd=13;
			// Integer Random.Range(1,4) yields 1, 2 or 3 secondary properties.
			PropertySize=Random.Range(1,4);
			
		}
		else if (EquipQuality==EquipQualityEnum.Orange)
		{
			equipXFixed1=4;
			equipXFixed2=5;
			FixedIndexY=EquipLevel/10+20;
			
			SecondPropertyIndexXBegin=6;
			SecondPropertyIndexXEnd=9;
			PropertySize=4;
		}
		else if (EquipQuality==EquipQualityEnum.Red)
		{
			equipXFixed1=4;
			equipXFixed2=5;
			FixedIndexY=EquipLevel/10+20;
			
			SecondPropertyIndexXBegin=6;
			SecondPropertyIndexXEnd=9;
			PropertySize=5;
		}

		// Column 0 of the row holds the name and column 3 the description; weapons get no type
		// suffix on their names.
		EquipName=ExcelRead.ReadExcel(0,FixedIndexY);

		EquitShopName = EquipName;
		m_nameshowItem= ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(0,FixedIndexY));
		Explain=ExcelRead.ReadExcel(3,FixedIndexY);
		
		// Weapon fixed properties are always Might then GJL whatever the quality; only their
		// values come from the sheet.
		EquipFixedPropertyName[0]=BasePropertyEnum.Might.ToString();
		EquipFixedPropertyValue[0]=RandomMinMaxProperty(ExcelRead.ReadExcel(equipXFixed1,FixedIndexY));
		EquipFixedPropertyName[1]=SecondPropertyEnum.GJL.ToString();
		EquipFixedPropertyValue[1]=RandomMinMaxProperty(ExcelRead.ReadExcel(equipXFixed2,FixedIndexY));
		
		// Only PurPle, Orange and Red reach this roll. Each roll picks a column in Begin..Begin+3
		// and names it by its offset, so for Orange column 6 gives GJL and column 9 gives MZ;
		// several rolls may land on the same property.
		if(EquipQuality!=EquipQualityEnum.White && EquipQuality!=EquipQualityEnum.Blue)
		{
			EquipSecondPropertyName=new string[PropertySize];
			EquipSecondPropertyValue=new float[PropertySize];
			for(int i=0;i<PropertySize;i++)
			{
				int randomX=Random.Range(SecondPropertyIndexXBegin,SecondPropertyIndexXEnd+1);
				string str=string.Empty;
				if(randomX==SecondPropertyIndexXBegin)
				{
					str=SecondPropertyEnum.GJL.ToString();
				}
				if(randomX==SecondPropertyIndexXBegin+1)
				{
					str=BasePropertyEnum.Might.ToString();
				}
				if(randomX==SecondPropertyIndexXBegin+2)
				{
					str=SecondPropertyEnum.PTGJSD.ToString();
				}
				if(randomX==SecondPropertyIndexXBegin+3)
				{
					str=SecondPropertyEnum.MZ.ToString();
				}
				
				EquipSecondPropertyName[i]=str;
				
				EquipSecondPropertyValue[i]=RandomMinMaxProperty(ExcelRead.ReadExcel(randomX,FixedIndexY));
			}
		}
		
	}
	
	
	//上装设置
	void SetJacket()
	{  
		// Orange names come from column 3 at row level/10+35 (level 30 gives row 38); every other
		// quality reads column 0 at row level/5+31 (level 15 gives row 34). The Chinese suffix
		// goes on EquipName, the English word on m_nameshowItem, and EquitShopName keeps the bare
		// cell. Columns 1..2 map to Consituion and FYL, and the range must be set before
		// SetAnyEquip runs.
		int xConverName;
		int yConverName;

		xConverName=EquipQuality==EquipQualityEnum.Orange?3:0;
		yConverName=EquipQuality==EquipQualityEnum.Orange?(EquipLevel/10+35):(EquipLevel/5+31);

		EquipName=ExcelRead.ReadExcel(xConverName,yConverName)+"上装";

		EquitShopName = ExcelRead.ReadExcel(xConverName,yConverName);

		m_nameshowItem= ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(xConverName,yConverName))+" Jacket";
		
		SecondPropertyIndexXBegin=1;
		SecondPropertyIndexXEnd=2;
		SetAnyEquip();
	}
	
	//下装设置
	void SetPants()
	{   
		// Same name rows and the same 1..2 column range as SetJacket.
		int xConverName;
		int yConverName;
		
		xConverName=EquipQuality==EquipQualityEnum.Orange?3:0;
		yConverName=EquipQuality==EquipQualityEnum.Orange?(EquipLevel/10+35):(EquipLevel/5+31);

		EquipName=ExcelRead.ReadExcel(xConverName,yConverName)+"下装";

		EquitShopName = ExcelRead.ReadExcel(xConverName,yConverName);

	
		m_nameshowItem= ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(xConverName,yConverName))+ " Pants";
		
		SecondPropertyIndexXBegin=1;
		SecondPropertyIndexXEnd=2;
		SetAnyEquip();
	}
	
	//鞋子设置
	void SetShoes()
	{
		int xConverName;
		int yConverName;
		
		xConverName=EquipQuality==EquipQualityEnum.Orange?3:0;
		yConverName=EquipQuality==EquipQualityEnum.Orange?(EquipLevel/10+35):(EquipLevel/5+31);
		
		EquipName=ExcelRead.ReadExcel(xConverName,yConverName)+"鞋子";

		EquitShopName = ExcelRead.ReadExcel(xConverName,yConverName);


		m_nameshowItem= ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(xConverName,yConverName))+ " Shoes";
		
		
		// Columns 8..11 map through JudegPropertyName to HB, MZ, YDSD and Nimbleness.
		SecondPropertyIndexXBegin=8;
		SecondPropertyIndexXEnd=11;
		SetAnyEquip();
	}
	
	//护腕设置
	void SetWristband()
	{   
		int xConverName;
		int yConverName;
		
		xConverName=EquipQuality==EquipQualityEnum.Orange?3:0;
		yConverName=EquipQuality==EquipQualityEnum.Orange?(EquipLevel/10+35):(EquipLevel/5+31);
		
		EquipName=ExcelRead.ReadExcel(xConverName,yConverName)+"护腕";
		
		EquitShopName = ExcelRead.ReadExcel(xConverName,yConverName);


		m_nameshowItem= ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(xConverName,yConverName))+ " Wristband";
		
		
		// Columns 3..7 map to FYL, Willpower, MZ, PTGJSD and GJL.
		SecondPropertyIndexXBegin=3;
		SecondPropertyIndexXEnd=7;
		SetAnyEquip();
	}
	//项链设置
	void SetNecklace()
	{
		int xConverName;
		int yConverName;
		
		xConverName=EquipQuality==EquipQualityEnum.Orange?3:0;
		yConverName=EquipQuality==EquipQualityEnum.Orange?(EquipLevel/10+35):(EquipLevel/5+31);
		
		EquipName=ExcelRead.ReadExcel(xConverName,yConverName)+"项链";
		
		EquitShopName = ExcelRead.ReadExcel(xConverName,yConverName);


		m_nameshowItem= ConvertNameItem.Instance.ConverAll(ExcelRead.ReadExcel(xConverName,yConverName))+ " Necklace";
		
		
		// Columns 12..17 map to Wit, Willpower, Might, Consituion, PTGJSD and BJ.
		SecondPropertyIndexXBegin=12;
		SecondPropertyIndexXEnd=17;
		SetAnyEquip();
	}
	
	
	//设置类似装备 衣服 下装 鞋子 护腕 项链
	void SetAnyEquip()
	{
		// The stats row depends on quality: a level 15 Blue item reads row 15/5+71 = 74, and a
		// level 30 Orange item reads row 30/10+111 = 114.
		switch(EquipQuality)
		{
			case EquipQualityEnum.White:
			FixedIndexY=EquipLevel/5+51;
			break;
			case EquipQualityEnum.Blue:
			FixedIndexY=EquipLevel/5+71;
			break;
			case EquipQualityEnum.PurPle:
			FixedIndexY=EquipLevel/5+91;
			break;
			case EquipQualityEnum.Orange:
			FixedIndexY=EquipLevel/10+111;
			break;
		}
		
		// The two fixed properties are rolled independently from the same range, so both may land
		// on the same column; each column number serves both as the sheet column for the value and
		// as the key JudegPropertyName turns into a name.
		int rand1=Random.Range(SecondPropertyIndexXBegin,SecondPropertyIndexXEnd+1);
		int rand2=Random.Range(SecondPropertyIndexXBegin,SecondPropertyIndexXEnd+1);
		
		EquipFixedPropertyName[0]=JudegPropertyName(rand1);
		EquipFixedPropertyValue[0]=RandomMinMaxProperty(ExcelRead.ReadExcel(rand1,FixedIndexY));
		
		EquipFixedPropertyName[1]=JudegPropertyName(rand2);
		EquipFixedPropertyValue[1]=RandomMinMaxProperty(ExcelRead.ReadExcel(rand2,FixedIndexY));  
		
		// PurPle rolls 1 to 3 secondary properties and Orange exactly 4; other qualities keep the
		// current PropertySize, which is 0 on a new component, giving empty arrays.
		if(EquipQuality==EquipQualityEnum.PurPle)
		{
			PropertySize=Random.Range(1,4);
		}
		else if(EquipQuality==EquipQualityEnum.Orange)
		{
			PropertySize=4;
		}
		
		EquipSecondPropertyName=new string[PropertySize];
		EquipSecondPropertyValue=new float[PropertySize];
		for(int i=0;i<PropertySize;i++)
		{
			rand1=Random.Range(SecondPropertyIndexXBegin,SecondPropertyIndexXEnd+1);
			rand2=Random.Range(SecondPropertyIndexXBegin,SecondPropertyIndexXEnd+1);
			EquipSecondPropertyName[i]=JudegPropertyName(rand1);
			EquipSecondPropertyValue[i]=RandomMinMaxProperty(ExcelRead.ReadExcel(rand1,FixedIndexY));
		}
	}
	
	/// <summary>
	/// True for BJ, HB, MZ, PTGJSD and YDSD; any other name, including an empty one, gives false.
	/// </summary>
	public bool PropertyIsFloat(string P_name)
	{
		if(P_name==SecondPropertyEnum.BJ.ToString() || P_name==SecondPropertyEnum.HB.ToString() 
		   || P_name==SecondPropertyEnum.MZ.ToString()|| P_name==SecondPropertyEnum.PTGJSD.ToString() 
		   || P_name==SecondPropertyEnum.YDSD.ToString() )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Every column from 1 to 17 has a name, and several pairs share one (1 and 15 both give
	/// Consituion); any other value returns an empty string.
	/// </summary>
	string JudegPropertyName(int x)
	{  
		if(x==14)
		{
			return BasePropertyEnum.Might.ToString();
		}
		if(x==12)
		{
			return BasePropertyEnum.Wit.ToString();
		}
		if(x==11)
		{
			return BasePropertyEnum.Nimbleness.ToString();
		}
		if(x==15 || x==1)
		{
			return BasePropertyEnum.Consituion.ToString();
		}
		if(x==13 || x==4)
		{
			return BasePropertyEnum.Willpower.ToString();
		}
		if(x==17)
		{
			return SecondPropertyEnum.BJ.ToString();
		}
		if(x==8)
		{
			return SecondPropertyEnum.HB.ToString();
		}
		if(x==9 || x==5)
		{
			return SecondPropertyEnum.MZ.ToString();
		}
		if(x==7)
		{
			return SecondPropertyEnum.GJL.ToString();
		}
		if(x==3 || x==2)
		{
			return SecondPropertyEnum.FYL.ToString();
		}
		
		if(x==16 || x==6)
		{
			return SecondPropertyEnum.PTGJSD.ToString();
		}
		if(x==10)
		{
			return SecondPropertyEnum.YDSD.ToString();
		}
		return string.Empty;
	}
	
	float RandomMinMaxProperty(string str)
	{   
		
		// Splits the cell at its first '~': "5~10" gives min "5" and max "10" and a float roll
		// between them with both ends included. Text with no '~' sets max equal to min, so "7"
		// returns exactly 7. Parsing uses the invariant culture, so decimals need a '.', and an
		// empty or non-numeric part throws FormatException.
		string maxStr=string.Empty;
		string minStr=string.Empty;
		int x=0;
		for(;x<str.Length && str[x]!='~';x++)
		{
			minStr+=str[x];
		}
		if(x==str.Length)
		{
			maxStr=minStr;
		}
		// Steps past the '~'; when none was found x moves beyond the end and the next loop does
		// not run.
		x++;
		//值起始
		for(;x<str.Length ;x++)
		{
			maxStr+=str[x];
		}
		
		if(minStr==maxStr)
		{
			return float.Parse(maxStr,CultureInfo.InvariantCulture);
		}
		else
		{
			return  Random.Range(float.Parse(minStr,CultureInfo.InvariantCulture),float.Parse(maxStr,CultureInfo.InvariantCulture))  ;
		}
	}


	
	/// <summary>
	/// Logs each field to the Unity console, turning property names into English labels through
	/// ConvertPropertyName.
	/// </summary>
	public void DebugEquip()
	{  

		Debug.Log("类型："+EquipType);
		Debug.Log("名称："+EquipName);
		Debug.Log("品质："+EquipQuality);
		Debug.Log("等级："+EquipLevel);
		Debug.Log("说明："+Explain);
		string isWear=IsFitOut?"是":"否";
		Debug.Log("是否装备上："+isWear);
		Debug.Log("ID："+EquipID);
		for(int i=0;i<EquipFixedPropertyName.Length;i++)
		{
			Debug.Log("固定属性---"+ConvertPropertyName(EquipFixedPropertyName[i])+":"+EquipFixedPropertyValue[i]);
		}
		if(EquipSecondPropertyName!=null)
		{
			for(int i=0;i<EquipSecondPropertyName.Length;i++)
			{
				Debug.Log("附加属性---"+ConvertPropertyName(EquipSecondPropertyName[i])+":"+EquipSecondPropertyValue[i]);
			}
		}
	}

	/// <summary>
	/// Turns a stored enum name into an English display label; unknown or empty names return an
	/// empty string.
	/// </summary>
	public string ConvertPropertyName(string x)
	{
		if(x==BasePropertyEnum.Might.ToString())
			return "Strength";
		if(x==BasePropertyEnum.Wit.ToString())
			return "Intelligence";
		if(x==BasePropertyEnum.Nimbleness.ToString())
			return "Agility";
		if(x==BasePropertyEnum.Consituion.ToString())
			return "Vitality";
		if(x==BasePropertyEnum.Willpower.ToString())
			return "Endurance";
		if(x==SecondPropertyEnum.BJ.ToString())
			return "Crit Damage";
		if(x==SecondPropertyEnum.HB.ToString())
			return "Evasion";
		if(x==SecondPropertyEnum.MZ.ToString())
			return "Accuracy";
		if(x==SecondPropertyEnum.GJL.ToString())
			return "ATK";
		if(x==SecondPropertyEnum.FYL.ToString())
			return "Armor";
		if(x==SecondPropertyEnum.PTGJSD.ToString())
			return "Atk speed";
		if(x==SecondPropertyEnum.YDSD.ToString())
			return "Speed";
	
		return string.Empty;
	}
}
