/*
 * Carries out a fighter's skills. SkillInAttackParameterSet reads a skill's hit box, hit delays,
 * damage shares and hit-stop times from an XML resource, charges MP and plays its sound. Update
 * then counts down each delay and damages every living enemy in EnemyList inside the box.
 * DamageEnemy turns the character's attack and the enemy's defence into damage, lets
 * numerationTwicReduceHP roll for a critical or a hit, and shows the number above the enemy.
 * SkillElement and ReturnParamString find skill data by character type and skill name.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System;
public class CharacterAttackControl : MonoBehaviour {
	[HideInInspector]
	public List<GameObject> EnemyList=new List<GameObject>();
	
	public GameObject DamageEffect;
	public GameObject LevelEffect;
	
	CharacterControl myControl;
	XmlDocument xmlDoc=new XmlDocument();
	
	float Lenght;  float High;
	string DamageAnimName;
	/// <summary>
	/// hurtTime, hurtPercent and hurtWallTime run in step, all read at hurtIndex, so the two later
	/// lists need at least as many entries as hurtTime; an empty hurtTime means no skill is in
	/// progress.
	/// </summary>
	float [] hurtTime=new float[0];
	float [] hurtWallTime=new float[0];
	float [] hurtPercent=new float[0];
	int hurtIndex;
	float atHurtTime;
	/// <summary>
	/// Centre of the hit box: the position given with the skill, moved along x by the skill's
	/// offset.
	/// </summary>
	Vector3 atSelfVec;
	
	void Awake()
	{
		TextAsset textAsset=Resources.Load("角色技能攻击",typeof(TextAsset)) as TextAsset;
		if(textAsset!=null)
		{
			xmlDoc.Load(new MemoryStream(textAsset.bytes));
		}
	}
	
	// Use this for initialization
	void Start () {
		myControl=GetComponent<CharacterControl>();
		
		Transform characterPosi=GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().CharacterPrefab.transform;
		// The prefab fields are replaced by inactive instances parented to the character, the
		// damage one raised 0.2; PlayerDamageEffect and PlayerLevelEffect show them later.
		DamageEffect=CreateEffect(DamageEffect,characterPosi,0.2f);
		LevelEffect=CreateEffect(LevelEffect,characterPosi,0);
	}
	
	// Update is called once per frame
	void Update () {
		if (hurtTime.Length==0)
		{
			return ;
		}
		
		if (atHurtTime>0)
		{
			atHurtTime-=Time.deltaTime;
		}
		else
		{
			//复制列表 击杀时会从EnemyList移除
			foreach (GameObject enemy in EnemyList.ToArray())
			{
				if (enemy==null||enemy.GetComponent<EnemyAI>().Death)
				{
					continue;
				}
				if (Mathf.Abs(enemy.transform.position.x-atSelfVec.x)<=Lenght&&Mathf.Abs(enemy.transform.position.y-atSelfVec.y)<=High)
				{
					DamageEnemy(enemy);
				}
			}
			// Each hurtTime entry is the wait before its hit, counted from the hit before. For
			// 0.2,0.3 the first hit comes after 0.2s with index 0 and the second 0.3s later with
			// index 1; the index then reaches 2, the list is emptied and the skill ends. At the
			// last entry the same entry is read again, which keeps the index in range.
			atHurtTime=hurtTime[(hurtIndex+1<hurtTime.Length)?(hurtIndex+1):hurtIndex];
			
			hurtIndex++;
			if (hurtIndex>=hurtTime.Length)
			{
				hurtTime=new float[0];
				atHurtTime=0;
			}
		}
	}
	
	public void RemoveEnemyList(int instanceId)
	{
		EnemyList.RemoveAll(enemy=>enemy.GetInstanceID()==instanceId);
	}
	
	public void PlayerDamageEffect()
	{
		DamageEffect.SetActive(true);
		DamageEffect.GetComponent<DelayedDisable>().delayed=0;
	}
	
	public void PlayerLevelEffect()
	{
		LevelEffect.SetActive(true);
		LevelEffect.GetComponent<DelayedDisable>().delayed=0;
	}
	
	public bool IsEnoughMPReleaseSkill(string skill)
	{
		// The MP entry is parsed as an int, so the skill must list one: a missing entry gives an
		// empty string, which int.Parse rejects.
		return myControl.myC_property.C_property.CurMp>=int.Parse(ReturnParamString(myControl.myC_property.CharacterType,skill,"消耗MP"));
	}
	
	public void SkillInAttackParameterSet(Vector3 selfVec,string skillName)
	{
		AtCharacterTypeEnum type=myControl.myC_property.CharacterType;
		XmlElement element=SkillElement(type,skillName);
		
		Lenght=float.Parse(element.GetAttribute("Lenght"),CultureInfo.InvariantCulture);
		High=float.Parse(element.GetAttribute("High"),CultureInfo.InvariantCulture);
		DamageAnimName=element.GetAttribute("Damage");
		// Lists are comma-separated numbers read with the invariant culture, so the decimal mark
		// is always a dot, e.g. 0.2,0.35.
		hurtTime=Array.ConvertAll(ReturnParamString(type,skillName,"伤害时间").Split(','),f=>float.Parse(f,CultureInfo.InvariantCulture));
		hurtPercent=Array.ConvertAll(ReturnParamString(type,skillName,"伤害百分比").Split(','),f=>float.Parse(f,CultureInfo.InvariantCulture));
		hurtWallTime=Array.ConvertAll(ReturnParamString(type,skillName,"击打停留时间").Split(','),f=>float.Parse(f,CultureInfo.InvariantCulture));
		atHurtTime=hurtTime[0];
		hurtIndex=0;
		
		float attackPosiOffsetX=float.Parse(ReturnParamString(type,skillName,"攻击X位置偏移"),CultureInfo.InvariantCulture);
		// The offset is mirrored when the character's rotation has a negative y component, as a y
		// angle of -90 gives: an offset of 1.5 then gives selfVec.x - 1.5.
		atSelfVec=selfVec+new Vector3(myControl.AtCharacterPrefab.transform.rotation.y<0?-attackPosiOffsetX:attackPosiOffsetX,0,0);
		
		//普通攻击没有消耗MP
		string mp=ReturnParamString(type,skillName,"消耗MP");
		if (mp!=string.Empty)
		{
			myControl.ReduceMP(int.Parse(mp));
		}
		
		// The sound is loaded by name from a Resources folder and played on the main camera at 0.4
		// volume; a name with no clip plays nothing.
		AudioClip clip=Resources.Load("Sound/角色/"+ReturnParamString(type,skillName,"攻击声音")) as AudioClip;
		if (clip!=null)
		Camera.main.audio.PlayOneShot(clip,0.4f);
	}
	
	public string ReturnParamString(AtCharacterTypeEnum type,string skillName,string paramName)
	{
		XmlElement element=SkillElement(type,skillName);
		if (element!=null)
		{
			// Returns the text of the first child element named paramName; a missing skill or
			// parameter gives an empty string.
			foreach (XmlElement ele in element)
			{
				if (ele.Name==paramName)
				{
					return ele.InnerText;
				}
			}
		}
		return string.Empty;
	}
	
	XmlElement SkillElement(AtCharacterTypeEnum type,string skillName)
	{
		string typeName=string.Empty;
		// Any other type leaves typeName empty, which no element name can match, so the method
		// returns null.
		switch(type)
		{
			case AtCharacterTypeEnum.SJS_Man:typeName="神剑士男";break;
			case AtCharacterTypeEnum.SJS_Woman:typeName="神剑士女";break;
			case AtCharacterTypeEnum.MJK_Man:typeName="萌剑客男";break;
			case AtCharacterTypeEnum.MJK_Woman:typeName="萌剑客女";break;
		}
		foreach(XmlElement elements in xmlDoc.SelectSingleNode("角色技能攻击").ChildNodes)
		{
			if (elements.Name==typeName)
			{
				foreach(XmlElement element in elements)
				{
					if (element.Name==skillName)
					{
						return element;
					}
				}
			}
		}
		return null;
	}
	
	void DamageEnemy(GameObject enemy)
	{
		EnemyAI enemyAI=enemy.GetComponent<EnemyAI>();
		EnemyProperty enemyProperty=enemy.GetComponent<EnemyProperty>();
		
		// Turns the enemy to face the character: a y angle of -90 when the character stands to its
		// left, 90 otherwise.
		enemy.transform.eulerAngles=new Vector3(0,myControl.AtCharacterPrefab.transform.position.x<enemy.transform.position.x?-90:90,0);
		
		// An enemy already in its damage reaction is not restarted; only its wait is set from this
		// hit's hurtWallTime entry.
		if (!enemyAI.Damage)
		{
			enemyAI.DamagePlayer(DamageAnimName);
		}
		else
		{
			enemyAI.myDamageAnimControl.DamageWaitTime=hurtWallTime[hurtIndex];
		}
		
		BaseProperty property=myControl.myC_property.C_property;
		// Both casts truncate. Attack 100 against defence 30 gives 90, and a share of 0.5 makes
		// 45.
		int reduceHP=(int)(property.GetSecondPropertyValue(SecondPropertyEnum.GJL)-enemyProperty.DEF/3.0f);
		reduceHP=(int)(reduceHP*hurtPercent[hurtIndex]);
		
		ReduceHPStruct myReduceHP=numerationTwicReduceHP(reduceHP,
			property.GetSecondPropertyValue(SecondPropertyEnum.BJ),property.GetSecondPropertyValue(SecondPropertyEnum.MZ));
		
		// A zero result still shows the effect name but leaves HP and the hurt effect alone.
		if (myReduceHP.reduceHP>0)
		{
			enemyProperty.ReduceHp(myReduceHP.reduceHP);
			enemy.GetComponent<EnemyAttackControl>().PlayerDamageEffect();
		}
		
		enemyProperty.hptextC.InstanceText(
			myReduceHP.effectName+(myReduceHP.reduceHP==0?string.Empty:("-"+myReduceHP.reduceHP.ToString())),
			myReduceHP.color);
	}
	
	struct ReduceHPStruct
	{
		public int reduceHP;
		public string effectName;
		public Color color;
	}
	
	//怪物没有回避属性 不判断闪避
	ReduceHPStruct numerationTwicReduceHP(int baseReduceHP,float BJ,float MZ)
	{
		// Damage the defence cancels still becomes a random 0 to 4, as Random.Range with ints
		// leaves out the upper bound.
		if (baseReduceHP<=0)
		{
			baseReduceHP=UnityEngine.Random.Range(0,5);
		}
		
		ReduceHPStruct myReduceHP=new ReduceHPStruct();
		
		//暴击百分比50%
		if (UnityEngine.Random.Range(0,1.0f)<=BJ*0.5f)
		{
			// Critical, tried first with chance BJ*0.5: 45 becomes 90, shown in yellow.
			myReduceHP.reduceHP=baseReduceHP*2;
			myReduceHP.effectName="Critical";
			myReduceHP.color=new Color(1,1,0);
			return myReduceHP;
		}
		
		//命中
		if (UnityEngine.Random.Range(0,1.0f)<=MZ)
		{
			// Otherwise a hit with chance MZ: 45 times 1.2 gives 54, shown in orange.
			myReduceHP.reduceHP=(int)(baseReduceHP*1.2f);
			myReduceHP.color=new Color(1,0.4f,0);
			myReduceHP.effectName="Hit";
			return myReduceHP;
		}
		
		//普通
		myReduceHP.reduceHP=baseReduceHP;
		// A plain hit leaves effectName null, which string concatenation treats as empty, so the
		// enemy's text is only the number, e.g. -45.
		myReduceHP.color=Color.red;
		return myReduceHP;
	}
	
	GameObject CreateEffect(GameObject effectPrefab,Transform parent,float y)
	{
		// Made at the origin, then placed under parent at height y and hidden until shown.
		GameObject effect=Instantiate(effectPrefab,Vector3.zero,Quaternion.identity) as GameObject;
		effect.transform.parent=parent;
		effect.transform.localPosition=new Vector3(0,y,0);
		effect.SetActive(false);
		return effect;
	}
}
