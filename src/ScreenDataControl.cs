/*
 * Loads the stage design XML from Resources in Start and answers queries against it.
 * InitLevelProperty fills in the monster list, boss, background index, segment count, sound and
 * background width for one big and little level. The other methods count stages or read unlock
 * levels. Elements are matched by names built from the level numbers, so every lookup walks the
 * tree from the root, and every child must be an element because the loops cast to XmlElement. All
 * of these queries depend on Start having loaded the document.
 */
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class ScreenDataControl : MonoBehaviour {
	public List<MonsterProperty> AtLevelMonsters = new List<MonsterProperty>();			/*读取到的当前关卡怪物数据*/
	public MonsterProperty AtLevelBossMonster = new MonsterProperty();					/*读取到的BOSS数据*/
	[HideInInspector]
	public ScreenRankEnum Rank;															/*当前战场等级*/
	[HideInInspector]
	public int BackTextureIndex;														/*背景图片索引*/
	[HideInInspector]
	public int CameraPosiSize;															/*当前关卡的小关卡数*/
	[HideInInspector]
	public int AnchorsRight;															/*背景宽度起始位置*/
	[HideInInspector]
	public int atBigLevelIndex;															/*当前游戏的大关卡位置*/
	[HideInInspector]
	public int atLittleLevelIndex;														/*当前游戏的小关卡位置*/
	[HideInInspector]
	public AudioClip ScreenBackSound;													/*该关卡的背景声*/

	private XmlDocument xmlDoc = new XmlDocument();										/*XML文档*/
	private string filepath;															/*指定Xml文档地址*/
	private static Dictionary<string,int> cy;											/*Xml容器*/
	private const int maxPassBigLevelSize = 7;											/*大关数量*/
	private const int maxPassLittleLevel = 9;											/*小关数量*/

	public int MaxPassBigLevelSize{														/*获取大关数量方法*/
		get
		{
			return maxPassBigLevelSize;													
		}
	}

	public int MaxPassLittleLevel{														/*获取小关数量方法*/
		get{
			return maxPassLittleLevel;
		}
	}

	/*读取关卡设计文档*/
	void Start () 
	{
		TextAsset levelTable = (TextAsset)Resources.Load("关卡设计" , typeof(TextAsset));
		if (levelTable != null) {
						xmlDoc.Load (new MemoryStream (levelTable.bytes));
				}
	}
	
	void Update () 
	{
	}

	/*初始化游戏关卡数据*/
	public void InitLevelProperty(int OneLevel , int TwoLevel , ScreenRankEnum myRank)
	{
		/*清空Xml容器*/
		AtLevelMonsters.Clear ();
		/*设置当前关卡数*/
		atBigLevelIndex = OneLevel;
		atLittleLevelIndex = TwoLevel;
		/*读取Xml文档*/
		XmlNodeList nodes = xmlDoc.SelectSingleNode ("关卡设计").ChildNodes;
		Rank = myRank;

		// The walk goes from the chapter element for OneLevel, to the stage element named with
		// both numbers, to that stage's settings children.
		foreach (XmlElement xe in nodes){
						if(xe.Name == "第" + OneLevel.ToString() + "关"){
								foreach (XmlElement xe2 in xe){
										if(xe2.Name == "关卡" + OneLevel.ToString() + "-" + TwoLevel.ToString()){
											foreach(XmlElement xe3 in xe2){
												if(xe3.Name == "关卡怪物列表"){
													// Each child of the monster list is one monster
													// type: the element's own name is the monster name
													// and its stats are attributes. Decimals are parsed
													// with the invariant culture, so a dot always works.
													foreach(XmlElement xe4 in xe3){
														MonsterProperty oneMonster = new MonsterProperty();												
														oneMonster.Model = InMonsterNameReturnGameObject(xe4.Name);
														oneMonster.ModelScale = InScaleStringReturnVector3(xe4.GetAttribute("Scale"));
														oneMonster.Level = int.Parse(xe4.GetAttribute("Level"));
														oneMonster.Name = xe4.Name;		/*英语版下使用*/
														oneMonster.HPMultiply = float.Parse(xe4.GetAttribute("HPMultiply"),CultureInfo.InvariantCulture);
														oneMonster.ATKMultiply = float.Parse(xe4.GetAttribute("ATKMultiply"),CultureInfo.InvariantCulture);
														oneMonster.DEFMultiply = float.Parse(xe4.GetAttribute("DEFMultiply"),CultureInfo.InvariantCulture);
														oneMonster.CreateSize = CreateStrReturnIntArray(xe4.GetAttribute("CreateSize"));
														AtLevelMonsters.Add(oneMonster);		/*加入容器*/
													}
												}
												if(xe3.Name == "Boss"){
													MonsterProperty tempMonster = new MonsterProperty();
													// The boss name is the element's text rather than
													// its tag name.
													tempMonster.Model = InMonsterNameReturnGameObject(xe3.InnerText);
													tempMonster.ModelScale = InScaleStringReturnVector3(xe3.GetAttribute("Scale"));
													tempMonster.Level = int.Parse(xe3.GetAttribute("Level"));
													tempMonster.Name = xe3.InnerText;			/*英语版下使用*/
													tempMonster.HPMultiply = float.Parse(xe3.GetAttribute("HPMultiply"),CultureInfo.InvariantCulture);
													tempMonster.ATKMultiply = float.Parse(xe3.GetAttribute("ATKMultiply"),CultureInfo.InvariantCulture);
													tempMonster.DEFMultiply = float.Parse(xe3.GetAttribute("DEFMultiply"),CultureInfo.InvariantCulture);
													tempMonster.CreateSize = CreateStrReturnIntArray(xe3.GetAttribute("CreateSize"));
													AtLevelBossMonster = tempMonster;			/*加入容器*/
												}
												if (xe3.Name == "图片索引"){
													// Stored 0-based; EnemyCreateControl adds 1 back
													// when it builds the texture path.
													BackTextureIndex = int.Parse (xe3.InnerText) - 1;
												}
												if (xe3.Name == "小关卡数量"){
													// One more than the segment count:
													// EnemyCreateControl sizes its segment flags as
													// CameraPosiSize - 1 and treats index CameraPosiSize
													// - 1 as the boss segment.
													CameraPosiSize = int.Parse (xe3.InnerText) + 1;
												}
												if (xe3.Name == "场景声音"){
													ScreenBackSound = Resources.Load ("Sound/界面背景/" + xe3.InnerText) as AudioClip;
												}
											}
				}
			}
		}
	}

		// Background width by segment count; for example, 3 segments (CameraPosiSize 4) give 2160,
		// and other counts keep the previous AnchorsRight.
		switch (CameraPosiSize - 1) {
		case 2:
			AnchorsRight = 1080;break;
		case 3:
			AnchorsRight = 2160;break;
		case 4:
			AnchorsRight = 3060;break;
		case 5:
			AnchorsRight = 4220;break;
		default:break;
		}

	}

	/*得到当前大关卡小关卡数量*/
	public int RetuenLittleSize(int BigLevelIndex)
	{
		// Counts every child element under the chapter; a missing or empty chapter gives 0.
		XmlNodeList nodes = xmlDoc.SelectSingleNode ("关卡设计").ChildNodes;
		int returnSize = 0;

		foreach (XmlElement xe in nodes){
						if(xe.Name == "第" + BigLevelIndex.ToString() + "关"){
								foreach (XmlElement xe2 in xe){
										returnSize ++;
								}
						}
		}

		return returnSize;
	}

	/*得到小关卡解锁等级*/
	public int RetuenLevelUnlockLevel(int BigLevelIndex , int LittleLevelIndex)
	{
		// Returns the first unlock element's value in the matching stage, or 0 when none is found.
		XmlNodeList nodes = xmlDoc.SelectSingleNode ("关卡设计").ChildNodes;
		int returnSize = 0;
		
		foreach (XmlElement xe in nodes){
						if(xe.Name == "第" + BigLevelIndex.ToString() + "关"){
								foreach (XmlElement xe2 in xe){
										if(xe2.Name == "关卡" + BigLevelIndex.ToString() + "-" + LittleLevelIndex.ToString()){
												foreach(XmlElement xe3 in xe2){
														if(xe3.Name == "解锁等级"){
																return int.Parse(xe3.InnerText);
														}
												}
										}
								}
						}
		}
		
		return returnSize;
	}

	/*怪物输入转换*/
	public GameObject InMonsterNameReturnGameObject(string name)
	{
		string path = "Enemy/";
		// Maps a monster's display name to its prefab path under Resources; names not listed leave
		// only the Enemy/ prefix.
		switch (name) {
		case "小飞龙":path += "MicroMonsters/MicroMonsters0";break;
		case "小幽灵":path += "MicroMonsters/MicroMonsters1";break;
		case "木乃伊胎":path += "MicroMonsters/MicroMonsters2";break;
		case "哥布林仔":path += "MicroMonsters/MicroMonsters3";break;
		case "小骷髅":path += "MicroMonsters/MicroMonsters4";break;
		case "冰源熊仔":path += "MicroMonsters/MicroMonsters5";break;
		case "变异木乃伊":path += "MicroMonsters/MicroMonsters6";break;
		case "骷髅兵":path += "Skeleton/Skeleton0";break;
		case "骷髅弓箭兵":path += "Skeleton/Skeleton1";break;
		case "幽灵将军":path += "Skeleton/Skeleton2";break;
		case "亡灵骷髅":path += "Skeleton/Skeleton3";break;
		case "骷髅盾牌兵":path += "Skeleton/Skeleton4";break;
		case "低级暗黑精灵":path += "MonsterBaseTeam/MonsterBaseTeam0";break;
		case "中级暗黑精灵":path += "MonsterBaseTeam/MonsterBaseTeam1";break;
		case "高级暗黑精灵":path += "MonsterBaseTeam/MonsterBaseTeam2";break;
		case "低级野蛮兽":path += "MonsterBaseTeam/MonsterBaseTeam3";break;
		case "中级野蛮兽":path += "MonsterBaseTeam/MonsterBaseTeam4";break;
		case "高级野蛮兽":path += "MonsterBaseTeam/MonsterBaseTeam5";break;
		case "低级钢铁巨魔":path += "MonsterBaseTeam/MonsterBaseTeam6";break;
		case "中级钢铁巨魔":path += "MonsterBaseTeam/MonsterBaseTeam7";break;
		case "高级钢铁巨魔":path += "MonsterBaseTeam/MonsterBaseTeam8";break;
		case "低级矮人剑客":path += "MonsterBaseTeam/MonsterBaseTeam9";break;
		case "中级矮人剑客":path += "MonsterBaseTeam/MonsterBaseTeam10";break;
		case "高级矮人剑客":path += "MonsterBaseTeam/MonsterBaseTeam11";break;
		default:break;
		}
		return Resources.Load (path , typeof(GameObject)) as GameObject;
	}

	/*得到Vector3尺寸*/
	public Vector3 InScaleStringReturnVector3(string Vstr)
	{
		string vString = string.Empty;
		string vString2 = string.Empty;
		string vString3 = string.Empty;
		int i = 0;
		// Three passes each copy characters up to the next comma, so "1.5,1.5,1" yields (1.5, 1.5,
		// 1). Anything after a third comma is ignored, and fewer than three numbers leave an empty
		// string that float.Parse rejects.
		while (i < Vstr.Length) {
			if (Vstr [i] == ',') {
					i++;
					break;
			}
			vString += Vstr [i++];
				}
		while (i < Vstr.Length) {
						if (Vstr [i] == ',') {
								i++;
								break;
						}
						vString2 += Vstr [i++];
				}
		while (i < Vstr.Length) {
						if (Vstr [i] == ',') {
								i++;
								break;
						}
						vString3 += Vstr [i++];
				}

		return new Vector3(float.Parse(vString,CultureInfo.InvariantCulture) , float.Parse(vString2,CultureInfo.InvariantCulture) , float.Parse(vString3,CultureInfo.InvariantCulture));
	}

	public int[] CreateStrReturnIntArray(string createStr)
	{
		// The array size is one more than the comma count, so "3,2,4" gives three slots and an
		// empty string gives a single 0.
		int commaNumber = 0;
		for (int i = 0 ; i < createStr.Length ; i++) {
			if (createStr [i] == ',') {
				commaNumber++;
			}
				}

		int[] returnInt = new int[commaNumber + 1];
		string dataStr = string.Empty;
		commaNumber = 0;
		for (int i = 0 ; i < createStr.Length ; i++) {
			// A value is parsed at each comma and at the last character, which is appended first
			// so the final number is complete; "3,2,4" yields {3, 2, 4}.
			if(createStr[i] == ',' || i == createStr.Length - 1)
			{
				if(i == createStr.Length -1)
				{
					dataStr += createStr[i];
				}
				returnInt[commaNumber] = int.Parse(dataStr);
				commaNumber++;
				dataStr = string.Empty;
			}
			else
			{
				dataStr += createStr[i];
			}
				}

		return returnInt;
	}
}
