/*
 * Drives the skill panel. It reads per-class skill data from an XML text resource, shows each
 * skill's icon, and shows a lock when the character's level is below that skill's unlock level.
 * Clicking a skill stores it in myOnClickSkill, and learning, shortcut saving and HideMenu all
 * read that field afterwards, so a skill click must come first. Learning checks and spends gold on
 * CharacterProperty. Shortcut slots are kept in PlayerPrefs keys of the form SkillNIsShortcuts and
 * are redrawn by UpdatePlaceUI, which also closes the menu.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class SkillStudyControlUI : MonoBehaviour {
	public UISprite[] SkillGa;										//技能icon的父物体
	public GameObject[] SkillLockGa;								//技能icon的锁
	public GameObject[] SkillOuterGlow;								//当前技能的光晕

	public GameObject ShortcutsButton;								//技能快捷键
	public GameObject LrarnButton;									//学习技能的button父物体


	public UISprite PlaceSkillGa;									//放置快捷技能icon的父物体
	public GameObject[] PlaceSkillOutGlowGa;						//放置快捷技能的icon的光晕
	public UISprite[] PlaceSkillIcon;								//放置快捷技能的icon
	public UISprite PlaceBoxCollideUI;								//放置快捷技能的父背景UI
	
	public GameObject MenuGa;										//菜单的父物体
	public UILabel SkillLab;										//解锁等级label

	public GameObject IsLearnSkillTab;								//菜单是否学习技能父物体
	public GameObject OnClickShortcutsSkillTab;						//点击了放置快捷技能父物体
	public GameObject SkillExplain;									//技能说明的父物体
	/// <summary>
	/// Set by the OnClickSkillN handlers; until the first click it holds the enum's zero value.
	/// </summary>
	private CharacterSkillEnum myOnClickSkill;						//当前点击的是哪个技能
	/// <summary>
	/// Slot number 1 to 3 saved last. It stays 0 until a save, so UpdatePlaceUI then compares
	/// against the key Skill0IsShortcuts, which nothing here writes, and clears no slot.
	/// </summary>
	private int myOnClickSkillShortcutsIndex;						//改变技能是哪个index
	private XmlDocument xmlDoc = new XmlDocument();     //xml变量

	private CharacterProperty myC_property;

	public WarningWindowUI WarningWindow;

	void Start () {
		TextAsset bindata= Resources.Load("角色技能攻击",typeof(TextAsset)) as TextAsset;  //调用xml文档
		if(bindata!=null)
			xmlDoc.Load(new MemoryStream(bindata.bytes));
		myC_property = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		MenuGa.SetActive(false);
		// Runs once per enum value, so SkillGa and SkillLockGa need at least that many entries, in
		// enum order.
		for(int i=0;i<System.Enum.GetValues(typeof(CharacterSkillEnum)).Length;i++)
		{
			SkillGa[i].spriteName =  ReturnParamString(myC_property.CharacterType,(CharacterSkillEnum)i,"图标Name");
			// The XML must give every skill a numeric unlock level; an empty lookup result makes
			// int.Parse throw.
			if(myC_property.C_property.Level < int.Parse(ReturnParamString(myC_property.CharacterType,(CharacterSkillEnum)i,"解锁等级")))
			{
				SkillLockGa[i].SetActive(true);
			}else{
				SkillLockGa[i].SetActive(false);
			}
		}

		SkillLab.gameObject.SetActive(false);
		SkillExplain.SetActive(false);
		OnClickShortcutsSkillTab.SetActive(false);
		// Depth 17 is the idle value. ClickPlaceSkillIcon lowers it to 12 while a slot is being
		// chosen, and HideMenu restores it.
		PlaceBoxCollideUI.depth = 17;

		UpdatePlaceUI ();
	}
	//on click 技能icon
	public void OnClickSkill1 ()
	{
		// The skill is stored before OnClickSkillIcon runs because that method reads it; array
		// index 0 pairs with Skill1, index 1 with Skill2, and so on.
		myOnClickSkill = CharacterSkillEnum.Skill1;
		OnClickSkillIcon(SkillGa[0].transform.position);
	}

	//on click 技能icon
	public void OnClickSkill2 ()
	{
		myOnClickSkill = CharacterSkillEnum.Skill2;
		OnClickSkillIcon(SkillGa[1].transform.position);
	}
	//on click 技能icon
	public void OnClickSkill3 ()
	{
		myOnClickSkill = CharacterSkillEnum.Skill3;
		OnClickSkillIcon(SkillGa[2].transform.position);
	}
	//on click 技能icon
	public void OnClickSkill4 ()
	{
		myOnClickSkill = CharacterSkillEnum.Skill4;
		OnClickSkillIcon(SkillGa[3].transform.position);
	}
	//on click 技能icon
	public void OnClickSkill5 ()
	{
		myOnClickSkill = CharacterSkillEnum.Skill5;
		OnClickSkillIcon(SkillGa[4].transform.position);
	}
	//on click 技能icon
	public void OnClickSkill6 ()
	{
		myOnClickSkill = CharacterSkillEnum.Skill6;
		OnClickSkillIcon(SkillGa[5].transform.position);
	}
	//on click 技能icon
	public void OnClickSkill7 ()
	{
		myOnClickSkill = CharacterSkillEnum.Skill7;
		OnClickSkillIcon(SkillGa[6].transform.position);
	}
	//save 快捷键1
	public void SaveShortcutsSkill1 ()
	{
		// Stores the clicked skill's enum name in slot 1 and marks slot 1 as the newest, so
		// UpdatePlaceUI removes that skill from any other slot.
		PlayerPrefs.SetString("Skill1IsShortcuts",myOnClickSkill.ToString());
		myOnClickSkillShortcutsIndex = 1;
		UpdatePlaceUI();
	}
	//save 快捷键2
	public void SaveShortcutsSkill2 ()
	{
		PlayerPrefs.SetString("Skill2IsShortcuts",myOnClickSkill.ToString());
		myOnClickSkillShortcutsIndex = 2;
		UpdatePlaceUI();
	}
	//save 快捷键3
	public void SaveShortcutsSkill3 ()
	{
		PlayerPrefs.SetString("Skill3IsShortcuts",myOnClickSkill.ToString());
		myOnClickSkillShortcutsIndex = 3;
		UpdatePlaceUI();
	}
	//学习技能
	public void LearnSkillButton ()
	{
		// A skill already learned is not paid for again.
		if(myC_property.IsLearnSkill(myOnClickSkill)) return;
		// Gold is checked before LearnSkill and ReduceGold, so a failed check changes nothing.
		int Gold = int.Parse(ReturnParamString(myC_property.CharacterType,myOnClickSkill,"学习消耗金币"));
		if(myC_property.Gold < Gold)
		{
			WarningWindow.ShowWindow("Warning","Not enough gold You can not learn skill !");
			return;
		}
		myC_property.LearnSkill (myOnClickSkill);
		myC_property.ReduceGold(Gold);
		WarningWindow.ShowWindow("Compelete","Skills to learn success You Can use !"+Gold.ToString()+"Gold");
		HideMenu ();
	}


	//on click 技能icon
	public void OnClickSkillIcon (Vector3 myT)
	{
		// The unlock text is shown even for a locked skill; the early return below then closes the
		// menu and skips the rest of its setup.
		int Level = int.Parse(ReturnParamString(myC_property.CharacterType,myOnClickSkill,"解锁等级"));
		//技能解锁显示
		SkillLab.gameObject.SetActive(true);
		SkillLab.text = "Unlock Level " + Level.ToString() + "：" + ReturnParamString(myC_property.CharacterType,myOnClickSkill,"技能说明");

		if(myC_property.C_property.Level < Level) { MenuGa.SetActive(false); return; }

		// A skill counts as learned when PlayerPrefs holds "Yes" under its enum name. For an
		// unlearned skill the learn button is centred at x 0 and the shortcut button is hidden;
		// for a learned one the learn button moves to x -40 beside the shortcut button.
		if(PlayerPrefs.GetString(myOnClickSkill.ToString(),string.Empty) != "Yes")
		{
			Vector3 T= LrarnButton.transform.localPosition;
			T.x =0;
			LrarnButton.transform.localPosition = T;
			ShortcutsButton.SetActive(false);
		}else{
			Vector3 T= LrarnButton.transform.localPosition;
			T.x =-40;
			LrarnButton.transform.localPosition = T;
			ShortcutsButton.SetActive(true);
		}

		IsLearnSkillTab.SetActive(PlayerPrefs.GetString(myOnClickSkill.ToString(), string.Empty) == "Yes"? true:false);

		MenuGa.SetActive(true);
		MenuGa.transform.position = myT;
		// Depth 15 lifts the clicked icon above the others at 12, while the placement area is
		// dimmed to 30% alpha.
		SkillGa[(int)myOnClickSkill].depth = 15;
		SkillOuterGlow[(int)myOnClickSkill].SetActive(true);
		PlaceSkillGa.color = new Color(1,1,1,0.3f);

		for(int i=0;i<PlaceSkillOutGlowGa.Length;i++)
		{
			PlaceSkillOutGlowGa[i].SetActive(false);
		}
	}
	//隐藏菜单
	public void HideMenu ()
	{
		OnClickShortcutsSkillTab.SetActive(false);
		SkillLab.gameObject.SetActive(false);
		MenuGa.SetActive(false);
		// Before any click, this resets the zero-value skill, which is what happens when Start
		// calls UpdatePlaceUI.
		SkillGa[(int)myOnClickSkill].depth = 12;
		SkillOuterGlow[(int)myOnClickSkill].SetActive(false);
		for(int i=0;i<PlaceSkillOutGlowGa.Length;i++)
		{
			PlaceSkillOutGlowGa[i].SetActive(false);
		}
		PlaceSkillGa.color = Color.white;
		SkillExplain.SetActive(false);
		PlaceBoxCollideUI.depth = 17;
	}
	//放置快捷技能的ICON
	public void ClickPlaceSkillIcon ()
	{
		// Enters slot-choosing mode: shows the explanation and every slot glow, and restores the
		// placement area to full opacity.
		OnClickShortcutsSkillTab.SetActive(true);
		PlaceBoxCollideUI.depth = 12;
		SkillExplain.SetActive(true);
		PlaceSkillGa.color = Color.white;

		for(int i=0;i<PlaceSkillOutGlowGa.Length;i++)
		{
			PlaceSkillOutGlowGa[i].SetActive(true);
		}
	}
	//更新UI
	public void UpdatePlaceUI()
	{
		for(int i=0;i<PlaceSkillIcon.Length;i++)
		{
			// Slot keys run from Skill1IsShortcuts upward, one per PlaceSkillIcon entry; a slot
			// with an empty name gets its icon hidden through zero alpha.
			string SkillShotcutName = PlayerPrefs.GetString("Skill"+(i+1).ToString()+"IsShortcuts",string.Empty);
			string SkillShotcutIcon = string.Empty;
			if(SkillShotcutName != string.Empty)
			{
				// Example: Skill3 sits in slot 1 and is then saved to slot 2. Slot 1's name now
				// equals slot 2's, so slot 1's key is emptied and its icon hidden.
				if(i+1 != myOnClickSkillShortcutsIndex && SkillShotcutName == PlayerPrefs.GetString("Skill"+myOnClickSkillShortcutsIndex+"IsShortcuts",string.Empty))
				{
					PlayerPrefs.SetString("Skill"+(i+1).ToString()+"IsShortcuts",string.Empty);
					PlaceSkillIcon[i].color = new Color(1,1,1,0);
				}else{
					PlaceSkillIcon[i].color = Color.white;
					// Enum.Parse requires the stored name to match a CharacterSkillEnum member.
					SkillShotcutIcon = ReturnParamString(myC_property.CharacterType,(CharacterSkillEnum)System.Enum.Parse(typeof(CharacterSkillEnum), SkillShotcutName),"图标Name");
					PlaceSkillIcon[i].spriteName = SkillShotcutIcon;
				}
			}else{
				PlaceSkillIcon[i].color = new Color(1,1,1,0);
			}
		}
		// Every save, and the first draw from Start, ends by closing the menu.
		HideMenu ();
	}


	//读取 Xml 数据
	public string ReturnParamString(AtCharacterTypeEnum  myType, CharacterSkillEnum mySkill, string param)
	{
		// Walks the root element, then the element for the character class, then the skill element
		// named by its enum name, then the child named by param. It returns the first match's
		// text, or string.Empty when any level of that path is absent.
		XmlNodeList mlist = xmlDoc.SelectSingleNode("角色技能攻击").ChildNodes;
		//职业类型
		string myStrType = string.Empty;
		switch(myType)
		{
		case AtCharacterTypeEnum.SJS_Man:
			myStrType = "神剑士男";
			break;
		case AtCharacterTypeEnum.SJS_Woman:
			myStrType = "神剑士女";
			break;
		case AtCharacterTypeEnum.MJK_Man:
			myStrType = "萌剑客男";
			break;
		case AtCharacterTypeEnum.MJK_Woman:
			myStrType = "萌剑客女";
			break;
		}
		foreach (XmlElement xl1 in mlist)
		{
			if (xl1.Name == myStrType)
			{
				foreach (XmlElement xe in xl1)
				{
					if(xe.Name == mySkill.ToString())
					{
						foreach(XmlElement xr in xe)
						{
							if(xr.Name == param)
							{
								return xr.InnerText;
							}
						}
					}
				}
			}
		}
		return string.Empty;
	}


}
