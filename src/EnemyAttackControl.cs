/*
 * Drives one enemy's attacks, hits on the player, death and loot. Start caches the player objects,
 * finds the Animator, loads the XML skill table from Resources and reads the hurt and death sounds
 * from it. Each frame, PlayerParticle spawns attack particles at set points of the attack
 * animations, and skillInAttack applies timed hits that SkillInAttackParameterSet has armed from
 * the XML entry for the current skill. Death broadcasts the kill, awards experience, ends the
 * level if this is the boss and rolls drops through DeathInJudgeIsDropGoods and createDropGoods.
 */
using System.Globalization;
using System.IO; 
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System;
public class EnemyAttackControl : MonoBehaviour {
	/// <summary>
	/// Its length becomes AttackSize in Awake.
	/// </summary>
	public AttackTypeEnum []AttackType=new AttackTypeEnum[1];
	public float []MaxAttackDist=new float[1];
	[HideInInspector]
	public int AttackSize;
	
	/// <summary>
	/// AttackNameStr, AttackAnimPlayerTime and AttackParticle are parallel arrays indexed by the
	/// same i in PlayerParticle, so they need matching lengths and order.
	/// </summary>
	public string[] AttackNameStr;
	
	/// <summary>
	/// Holds one flag per attack name so each attack's particle spawns once per play of that
	/// animation.
	/// </summary>
	private bool []ParticleIsPlayer;
	public float []AttackAnimPlayerTime;
	public GameObject []AttackParticle;
	
	
	public GameObject DamageEffect;
	
	/// <summary>
	/// Indexed by (int)DropGoodsEnum in createDropGoods, so the prefab order must follow the enum's
	/// values.
	/// </summary>
	public GameObject[]DropGoodsUIGa;
	
	Animator myEnemyAnim;
	string AtParticName;
	CharacterAttackControl myCharacterAttackControl;
	DamageAnimControl myDamageAnimControl;
	EnemyProperty myEnemyProperty;
	Transform AtCharacterPosi;
	
	PassLevelControlUI myLevelControl;
	
	[HideInInspector]
	public CharacterControl myControl;
	void Awake()
	{
		AttackSize=AttackType.Length;
	}
	
	// Use this for initialization
	void Start () {
		
		// The "CharacterControl" object must exist here, because these two lookups dereference it
		// before the null check below.
		AtCharacterPosi=GameObject.Find("CharacterControl").GetComponent<CharacterControl>().AtCharacterPrefab.transform;
		myCharacterAttackControl=GameObject.Find("CharacterControl").GetComponent<CharacterAttackControl>();
		
		if (GameObject.Find("CharacterControl")!=null)
		{
		myControl=GameObject.Find("CharacterControl").GetComponent<CharacterControl>();
		}
		
		myLevelControl=GameObject.Find("LevelControl").GetComponent<PassLevelControlUI>();

		myEnemyProperty=GetComponent<EnemyProperty>();

		ParticleIsPlayer=new bool[AttackNameStr.Length];
		
		// With no Animator on this object, each direct child overwrites myDamageAnimControl, so
		// the last child's lookup is kept, and the last grandchild that has an Animator supplies
		// myEnemyAnim.
		if (GetComponent<Animator>()==null)
		{
			foreach (Transform child in transform)
			{
				
				
				myDamageAnimControl=child.GetComponent<DamageAnimControl>();
				
				foreach (Transform grandchild in child)
				{
					
					if (grandchild.GetComponent<Animator>()!=null)
					{
						myEnemyAnim=grandchild.GetComponent<Animator>();
					}
				}
			}
		}
		else
		{
			myEnemyAnim=GetComponent<Animator>();
			myDamageAnimControl=GetComponent<DamageAnimControl>();
		}
		
		// The XML must be loaded before SetMoveAndDamageAndDeathSound and any later
		// SkillInAttackParameterSet call, since both query xmlDoc.
		TextAsset textAsset=Resources.Load("怪物技能攻击",typeof(TextAsset)) as TextAsset;
		if(textAsset!=null)
		{
			xmlDoc.Load(new MemoryStream(textAsset.bytes));
		}
		
		// Replaces the prefab reference with this enemy's own instance, parented and raised by 0.2
		// times the Y scale, so a scale of 2 puts it 0.4 up.
		DamageEffect=Instantiate(DamageEffect,Vector3.zero,Quaternion.identity) as GameObject;
		
		DamageEffect.transform.parent=transform;
		
		DamageEffect.transform.localPosition=new Vector3(0,0.2f*transform.localScale.y,0);
		
		DamageEffect.SetActive(false);
		
		
		SetMoveAndDamageAndDeathSound();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		// Particles are handled before hit timing on each frame.
		PlayerParticle();
		skillInAttack();
		
		
	}
	
	public void Death()
	{
		string MonsterNameEnglish=string.Empty;
		// Maps the object name to an English label for the info message. A name with no case
		// leaves the label empty.
		switch(gameObject.name)
		{
			case "小飞龙"  :MonsterNameEnglish="Small dragon";break;
			case "小幽灵"  :MonsterNameEnglish="Small ghost";break;
			case "木乃伊胎"  :MonsterNameEnglish="Mummy tires";break;
			case "哥布林仔"  :MonsterNameEnglish="Goblin ";break;
			case "小骷髅"  :MonsterNameEnglish="Small skull";break;
			case "冰源熊仔"  :MonsterNameEnglish="Ice bear";break;
			case "变异木乃伊"  :MonsterNameEnglish="Variation of mummies";break;
			case "骷髅兵"  :MonsterNameEnglish="Skeleton soldier";break;
			case "骷髅弓箭兵"  :MonsterNameEnglish="Skeletal Archer";break;
			case "幽灵将军"  :MonsterNameEnglish="Ghost General";break;
			case "亡灵骷髅"  :MonsterNameEnglish="Undead Skull";break;
			case "骷髅盾牌兵"  :MonsterNameEnglish="Skeleton shield soldier";break;
			case "低级暗黑精灵"  :MonsterNameEnglish="Low Dark Wizard";break;
			case "中级暗黑精灵"  :MonsterNameEnglish="Dark Wizard";break;
			case "高级暗黑精灵"  :MonsterNameEnglish="Advanced Dark Wizard";break;
			case "低级野蛮兽"  :MonsterNameEnglish="Low-level savage beast";break;
			case "中级野蛮兽"  :MonsterNameEnglish="Savage beast";break;
			case "高级野蛮兽"  :MonsterNameEnglish="Advanced savage beast";break;
			case "低级钢铁巨魔"  :MonsterNameEnglish="Low-level steel troll";break;
			case "中级钢铁巨魔"  :MonsterNameEnglish="Iron Troll";break;
			case "高级钢铁巨魔"  :MonsterNameEnglish="Advanced Steel Troll";break;
			case "低级矮人剑客"  :MonsterNameEnglish="Low Dwarf Swordsman";break;
			case "中级矮人剑客"  :MonsterNameEnglish="Dwarf Swordsman";break;
			case "高级矮人剑客"  :MonsterNameEnglish="Advanced Dwarf Swordsman";break;
		}
		Messenger.Broadcast<string>("AddInfo",(myEnemyProperty.IsBoss?"Boss":"Monster ")+MonsterNameEnglish+" death");
		Debug.Log("Moster die");
		

		// Lowers the shared count of live enemies once per call.
		EnemyCreateControl.EnemySumNumber--;

		if (gameObject.tag=="BossTag")
		{
			

			// Killing the boss also runs Death on every object tagged EnemyTag, then passes the
			// level.
			foreach (GameObject EneGa in GameObject.FindGameObjectsWithTag("EnemyTag"))
			{
				EneGa.GetComponent<EnemyAttackControl>().Death();
			}
			
			myLevelControl.PassLevel();
		}
		// Compares the player level before and after AddExp so the level-up effect plays only when
		// the experience crossed a level.
		int AtPlayerLevel=myControl.myC_property.C_property.Level;
		myControl.AddExp(myEnemyProperty.Exp);
		if (myControl.myC_property.C_property.Level!=AtPlayerLevel)
		{
			myCharacterAttackControl.PlayerLevelEffect();
		}
		// The 3 second delay lets the rest of this method run and leaves the body in the scene
		// before removal.
		Destroy(gameObject,3);

		myCharacterAttackControl.RemoveEnemyList(gameObject.GetInstanceID());
		
		myControl.Damage=false;
		
		GetComponent<EnemyAI>().Death=true;
		DeathInJudgeIsDropGoods();
		Camera.main.audio.PlayOneShot(DeathSound);
	}
	
	/// <summary>
	/// When the animator's layer 0 state matches an attack name, the particle spawns once
	/// normalizedTime reaches that attack's AttackAnimPlayerTime. For example, a time of 0.4 spawns
	/// it 40% into the clip.
	/// </summary>
	public void PlayerParticle()
	{
		for (int i=0;i<AttackNameStr.Length;i++)
		{
			if (myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName(AttackNameStr[i]))
			{
				// Switching to a different attack state clears all the flags so the new attack can
				// spawn its particle.
				if (AttackNameStr[i]!=AtParticName)
				{
					for (int j=0;j<ParticleIsPlayer.Length;j++)
					{
						ParticleIsPlayer[j]=false;
					}
				}
				// After a particle spawns, the flag blocks repeats for as long as the same state
				// keeps playing.
				if (myEnemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime>=AttackAnimPlayerTime[i]&&!ParticleIsPlayer[i])
				{
					GameObject Partic= Instantiate(AttackParticle[i],Vector3.zero,Quaternion.identity) as GameObject;
					
					Partic.GetComponent<EnemyParticleInit>().InitParticlePosi(transform);
					ParticleIsPlayer[i]=true;
					
					if (Partic.GetComponent<EnemyMoveAttack>()!=null)
					{
						Partic.GetComponent<EnemyMoveAttack>().AttackOriginY=transform.position.y;
						Partic.GetComponent<EnemyMoveAttack>().myEnemyProperty=GetComponent<EnemyProperty>();
					}
				}
				
				AtParticName=AttackNameStr[i];
			}
		}
		// Returning to Idle clears the flags, so the next play of the same attack spawns again.
		if (myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
		{
			for (int j=0;j<ParticleIsPlayer.Length;j++)
			{
				ParticleIsPlayer[j]=false;
			}
		}
	}
	
	/// <summary>
	/// Reactivates the instanced hit effect, sets its DelayedDisable.delayed to 0 and plays the
	/// hurt sound at 0.4 volume.
	/// </summary>
	public void PlayerDamageEffect()
	{
		DamageEffect.SetActive(true);
		
		DamageEffect.GetComponent<DelayedDisable>().delayed=0;
		Camera.main.audio.PlayOneShot(DamageSound,0.4f);
	}
	
	float Lenght;  float High;
	
	string DamageAnimName;
	float attackPosiOffsetX;
	float [] hurtTime=new float[0];
	float [] hurtWallTime=new float[0];
	float [] hurtPercent=new float[0];
	int hurtIndex;
	
	float atHurtTime;
	Vector3 atSelfVec;
	string atSkillName;
	XmlDocument xmlDoc=new XmlDocument();
	string filepath;
	
	public AudioClip DamageSound;
	public AudioClip DeathSound;
	
	/// <summary>
	/// Looks up the entry for this object's name and skillName under the XML root. The Lenght and
	/// High attributes become the hit box half-extents, the Damage attribute becomes the player's
	/// damage animation name, and the child elements fill the offset, hurt-time, hurt-percent and
	/// wait-time arrays.
	/// </summary>
	public void SkillInAttackParameterSet(Vector3 selfVec,string skillName)
	{
		atSkillName=skillName;
		
		XmlNodeList nodes=xmlDoc.SelectSingleNode("怪物技能攻击").ChildNodes;
		foreach(XmlElement elements in nodes)
		{
			if (elements.Name==transform.name)
			{
				foreach(XmlElement element in elements)
				{
					if (element.Name==skillName)
					{

						// InvariantCulture makes "0.5" parse the same on any device locale.
						Lenght=float.Parse(element.GetAttribute("Lenght"),CultureInfo.InvariantCulture);
						High=float.Parse(element.GetAttribute("High"),CultureInfo.InvariantCulture);
						DamageAnimName=element.GetAttribute("Damage");
						foreach (XmlElement ele in element)
						{
							if (ele.Name=="攻击X位置偏移")
							{
								attackPosiOffsetX=float.Parse(ele.InnerText,CultureInfo.InvariantCulture);
							}
							if (ele.Name=="伤害时间")
							{
								hurtTime=CreateStrReturnFloatArray(ele.InnerText);
							}
							if (ele.Name=="伤害百分比")
							{
								hurtPercent=CreateStrReturnFloatArray(ele.InnerText);
							}
							if (ele.Name=="击打停留时间")
							{
								hurtWallTime=CreateStrReturnFloatArray(ele.InnerText);
							}

						}
						// Setting the first delay and index 0 arms skillInAttack. If no entry
						// matches, the previous arrays stay in place.
						atHurtTime=hurtTime[0];
						hurtIndex=0;
						
					}
				}
			}
		}
		// The X offset is applied toward the side given by the sign of the rotation quaternion's
		// y, so the hit box shifts with the facing.
		atSelfVec=selfVec+new Vector3(transform.rotation.y>0?attackPosiOffsetX:-attackPosiOffsetX,0,0);
		string filePath="Sound/怪物/";
		
		// The sound file name comes from this skill's XML entry. A missing entry yields just the
		// folder path, Resources.Load finds no clip there, and no sound plays.
		filePath+=ReturnParamString(gameObject.name,atSkillName,"攻击声音");
		
		AudioClip clip=Resources.Load(filePath) as AudioClip;
		if (clip!=null)
		Camera.main.audio.PlayOneShot(clip,0.4f);
	}
	
	/// <summary>
	/// Returns the inner text of the first matching child of the skill entry, or an empty string.
	/// The search uses transform.name.
	/// </summary>
	public string ReturnParamString(string enemyName,string skillName,string paramName)
	{
		atSkillName=skillName;
		XmlNodeList nodes=xmlDoc.SelectSingleNode("怪物技能攻击").ChildNodes;
		foreach(XmlElement elements in nodes)
		{
			if (elements.Name==transform.name)
			{
				foreach(XmlElement element in elements)
				{
					if (element.Name==skillName)
					{
						foreach (XmlElement ele in element)
						{
							if (ele.Name==paramName)
							{
								return ele.InnerText;
							}
						}
						atHurtTime=hurtTime[0];
						hurtIndex=0;
						
					}
				}
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Runs the armed hit sequence. atHurtTime counts down, and at zero the player is tested
	/// against the hit box around atSelfVec. A hit then uses the hurtPercent and hurtWallTime
	/// entries at hurtIndex.
	/// </summary>
	void skillInAttack()
	{
		// While this enemy is itself playing a damage reaction, the sequence pauses and the
		// player's Damage flag is cleared.
		if(myDamageAnimControl.IsDamage)
		{
			myControl.Damage=false;
			return ;
		}
		
		if (hurtTime.Length==0)
		{
			return ;
		}
		
		// Worked example with hurtTime [0.2, 0.5]: the first hit lands after 0.2 s, the next delay
		// becomes 0.5 s, and the second hit lands after that. The index then reaches 2 and the
		// sequence ends.
		if (atHurtTime>0)
		{
			atHurtTime-=Time.deltaTime;
		}
		else
		{
			
			bool isAttackSucceed=false;
			if(Mathf.Abs(AtCharacterPosi.position.x-atSelfVec.x)<=Lenght)
			{
				if (Mathf.Abs(AtCharacterPosi.position.y-atSelfVec.y)<=High)
				{
					isAttackSucceed=true;
				}
			}
			// The next delay is read from index+1. On the final hit the index is left as is, which
			// only matters because the block below clears the array right after.
			atHurtTime=hurtTime[(hurtIndex+1<hurtTime.Length)?(hurtIndex+1):hurtIndex];
			
			if (isAttackSucceed)
			{
				// When a damage animation is set, the player is turned to face this enemy: Y −90
				// when the enemy is to its left, 90 otherwise.
				if(DamageAnimName!=string.Empty)
				AtCharacterPosi.eulerAngles=new Vector3(0,transform.position.x<AtCharacterPosi.position.x?-90:90,0);
				
				
				
				// A player not yet reacting starts the damage animation. One already reacting gets
				// its wait time reset to this hit's hurtWallTime instead.
				if (!myControl.Damage)
				{
				
					myControl.DamagePlayer(DamageAnimName);
					
				}
				else
				{
					
					myControl.myDamageAnimControl.DamageWaitTime=hurtWallTime[hurtIndex];
				}
				
				
				// Base damage is ATK minus a third of the player's FYL, truncated and then scaled
				// by the percentage. With ATK 30, FYL 15 and a percentage of 0.5: 30 − 5 = 25, and
				// 25 × 0.5 truncates to 12.
				int reduceHP=(int)(myEnemyProperty.ATK-myControl.myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.FYL)/3.0f);
				
				reduceHP=(int)(reduceHP*hurtPercent[hurtIndex]);
				
				float AtBJ=0;
				
				float AtMZ=0;
				
				float AtHB=myControl.myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.HB);
				
				
				// Critical and hit chances are passed as 0. Only HB, the player's dodge value,
				// varies the roll.
				ReduceHPStruct myReduceHP=numerationTwicReduceHP(reduceHP,AtBJ,AtMZ,AtHB);
				
				if (myReduceHP.reduceHP>0)
				{
					myControl.ReduceHP(myReduceHP.reduceHP);
					myCharacterAttackControl.PlayerDamageEffect();
				}
				
				// The branch name is joined with "-N" unless damage is 0. A normal hit leaves the
				// name null, which concatenates as empty and shows just "-12", while a dodge shows
				// "Dodge".
				myControl.myC_hdTextControl.InstanceText(
					myReduceHP.effectName+(myReduceHP.reduceHP==0?string.Empty:("-"+myReduceHP.reduceHP.ToString())),
					myReduceHP.color);
				
				

			}
			
			
			// Running past the last entry ends the sequence, and the empty array makes later
			// frames return early.
			hurtIndex++;
			if (hurtIndex>=hurtTime.Length)
			{
				myControl.Damage=false;
				hurtTime=new float[0];
				atHurtTime=0;
			}
		}
	}
	
	
	/// <summary>
	/// Carries the outcome of one damage roll: the amount, the label and the text colour.
	/// </summary>
	struct ReduceHPStruct
	{
		public int reduceHP;
		public string effectName;
		public Color color;
		
		public ReduceHPStruct(int re,string eff,Color col)
		{
			reduceHP=re;effectName=eff;color=col;
		}
	}
	
	
	/// <summary>
	/// Splits a comma list into floats. "0.3,0.5" has one comma, so it gives 2 slots. "0.3" is
	/// parsed at the comma, and "0.5" is parsed at the last character after that character is
	/// appended. An empty string gives a single 0.
	/// </summary>
	float[] CreateStrReturnFloatArray(string createStr)
	{
		int lengthCount=0;
		for (int i=0;i<createStr.Length;i++)
		{
			
			if (createStr[i]==',')
			{
				lengthCount++;
			}
		}
		// Size is the comma count plus one.
		float [] floatArray=new float[lengthCount+1];
		string tempStr=string.Empty;
		lengthCount=0;
		for (int i=0;i<createStr.Length;i++)
		{
			
			// The final character ends the last number, so it is appended before parsing.
			if (createStr[i]==','||(i==createStr.Length-1))
			{
				if (i==createStr.Length-1)
				tempStr+=createStr[i];
				
				
				floatArray[lengthCount]=float.Parse(tempStr,CultureInfo.InvariantCulture);
				lengthCount++;
				tempStr=string.Empty;
			}
			else
			{
				tempStr+=createStr[i];
			}
		}
		return floatArray;
		
	}
	
	/// <summary>
	/// Sets one flag per DropGoodsEnum kind by random rolls that depend on boss status and scale.
	/// Bosses of rank SenYu also fill equipList with extra equipment. Each flagged kind and each
	/// list item is then spawned and announced.
	/// </summary>
	void DeathInJudgeIsDropGoods()
	{
		Equip myEquip=new Equip();
		
		List<Equip>equipList=new List<Equip>();
		
		EquipTypeEnum equipRandomType=(EquipTypeEnum)UnityEngine.Random.Range
			(0,Enum.GetValues(typeof(EquipTypeEnum)).Length);
		
		// Rounds the enemy level down to a multiple of 5, clamped to 5–80. Level 23 gives 20,
		// level 3 gives 0 and then 5, and level 87 gives 85 and then 80.
		int equipLevel=myEnemyProperty.Level-myEnemyProperty.Level%5;
		
		EquipQualityEnum myEquipQuality=EquipQualityEnum.White;
		
		Color dropColor=Color.white;
		
		if(equipLevel<5)
		{equipLevel=5;}
		if(equipLevel>80)
		{equipLevel=80;}
		
		
		bool []CreateDropGoods=new bool[Enum.GetValues(typeof(DropGoodsEnum)).Length];
		
		if (myEnemyProperty.IsBoss)
		{
			
			//HP MP 装备
			int rand=UnityEngine.Random.Range(1,30);
			//塞渔城boss掉落物
			int EquipDropSum=0;
			// Roll 1–10: 1–7 (70%) drop 2–4 items, otherwise 2–7, since the integer Range excludes
			// its maximum.
			if(myEnemyProperty.EnemyRank==ScreenRankEnum.SenYu)
			{
				int myRand=UnityEngine.Random.Range(1,11);
				if(myRand<=7)
				{
					EquipDropSum=UnityEngine.Random.Range(2,5);
				}else
				{
					EquipDropSum=UnityEngine.Random.Range(2,8);
				}
				for (int i=0;i<EquipDropSum;i++)
				{
					equipRandomType=(EquipTypeEnum)UnityEngine.Random.Range
						(0,Enum.GetValues(typeof(EquipTypeEnum)).Length);
					
					// Over 1–50, quality is White for 15 values, Blue for 22, Purple for 11 and
					// Orange for 2.
					rand=UnityEngine.Random.Range(1,51);
					
					if (rand>=1&&rand<=15)
					{
						myEquipQuality=EquipQualityEnum.White;
					}
					else if (rand>=16&&rand<=37)
					{
						myEquipQuality=EquipQualityEnum.Blue;
					}
					else if (rand>=38&&rand<=48)
					{
						myEquipQuality=EquipQualityEnum.PurPle;
					}
					else
					{
						myEquipQuality=EquipQualityEnum.Orange;
					}
					
					Equip tempEquip=new Equip();
					int tempEquipLevel=equipLevel;
					// Orange items need a level that is a multiple of 10, so 25 becomes 20 while
					// 30 stays.
					if(myEquipQuality==EquipQualityEnum.Orange&&tempEquipLevel%10!=0)
					{
						tempEquipLevel-=5;
					}
					if(tempEquipLevel>0)
					{
						tempEquip.InitEquip(equipRandomType,tempEquipLevel,myEquipQuality);
						equipList.Add(new Equip());
						equipList[equipList.Count-1].AssignEquip(tempEquip);
					}
					
				}
			}
			// When the SenYu loop ran, rand still holds its last 1–50 roll. Otherwise it is the
			// 1–29 roll. Values 1–12 flag an equipment drop, with 1–5 giving White, 6–9 Blue and
			// 10–12 Purple.
			if (rand>=1&&rand<=5)
			{
				myEquipQuality=EquipQualityEnum.White;
			}
			else if (rand>=6&&rand<=9)
			{
				myEquipQuality=EquipQualityEnum.Blue;
			}
			else if (rand>=10&&rand<=12)
			{
				myEquipQuality=EquipQualityEnum.PurPle;
			}
			

			if (rand>=1&&rand<=12&&equipLevel>0)
			{
				CreateDropGoods[(int)DropGoodsEnum.Equip]=true;
			}
			
			
			
			
			rand=UnityEngine.Random.Range(1,101);
			
			// Ticket chance falls with the level gap between enemy and player. A gap of 7 gives
			// 30%, and anything over 20 gives 5%.
			int PlayerAbsoluteLevel=Math.Abs(myEnemyProperty.Level-myControl.myC_property.C_property.Level);
			
			int PassLevelTicketPercent=0;
			if (PlayerAbsoluteLevel<=5)
			{
				PassLevelTicketPercent=40;
			}
			else if(PlayerAbsoluteLevel<=10)
			{
				PassLevelTicketPercent=30;
			}
			else if (PlayerAbsoluteLevel<=15)
			{
				PassLevelTicketPercent=20;
			}
			else if (PlayerAbsoluteLevel<=20)
			{
				PassLevelTicketPercent=10;
			}
			else
			{
				PassLevelTicketPercent=5;
			}
			
			if(rand>=1&&rand<=PassLevelTicketPercent)
			{
				CreateDropGoods[(int)DropGoodsEnum.Ticket]=true;
			}
		}
		else//小兵掉落 
		{
			// Only a Y scale of exactly 1 counts as a regular minion. Scales above 1 are elites,
			// and scales below 1 drop nothing.
			if (transform.localScale.y==1)
			{
				//小兵小怪dropgoods
				int rand=UnityEngine.Random.Range(1,70);
				if (rand>=1&&rand<=3)
				{
					myEquipQuality=EquipQualityEnum.White;
					
				}
				else if(rand>=4&&rand<=6)
				{
					myEquipQuality=EquipQualityEnum.Blue;
				}
				if (rand>=1&&rand<=6)
				{
					CreateDropGoods[(int)DropGoodsEnum.Equip]=true;
				}
				
				// Over 1–34, 3 values drop HP and 2 drop MP. The two ranges never overlap, so at
				// most one potion drops.
				rand=UnityEngine.Random.Range(1,35);
				if (rand>=1&&rand<=3)
				{
					CreateDropGoods[(int)DropGoodsEnum.HP]=true;
				}
				if (rand>=4&&rand<=5)
				{
					CreateDropGoods[(int)DropGoodsEnum.MP]=true;
				}
			}
			else if (transform.localScale.y>1)
			{
				//精英小怪掉落
				int rand=UnityEngine.Random.Range(1,35);
				// Elites get equipment on 9 of 34 values, up to Purple.
				if (rand>=1&&rand<=4)
				{
					myEquipQuality=EquipQualityEnum.White;
					
				}
				else if (rand>=5&&rand<=7)
				{
					myEquipQuality=EquipQualityEnum.Blue;
				}
				else if (rand>=8&&rand<=9)
				{
					myEquipQuality=EquipQualityEnum.PurPle;
				}
				if (rand>=1&&rand<=9)
				{
					CreateDropGoods[(int)DropGoodsEnum.Equip]=true;
				}
				
				// Over 1–15, 5 values drop HP and 3 drop MP.
				rand=UnityEngine.Random.Range(1,16);
				if (rand>=1&&rand<=5)
				{
					CreateDropGoods[(int)DropGoodsEnum.HP]=true;
				}
				if (rand>=6&&rand<=8)
				{
					CreateDropGoods[(int)DropGoodsEnum.MP]=true;
				}
			}
		}
		
		
		
		
		
		// Casts the index straight to DropGoodsEnum, which matches only while the enum values run
		// 0 to n−1.
		for (int i=0;i<Enum.GetValues(typeof(DropGoodsEnum)).Length;i++)
		{
			if (CreateDropGoods[i]==true)
			{
				GameObject newGoods=createDropGoods((DropGoodsEnum)i);
				
				string goodsNameConvert=string.Empty;
				
				switch ((DropGoodsEnum)i)
				{
					case DropGoodsEnum.HP:newGoods.GetComponent<DropGoods>().InitGoods(DropGoodsEnum.HP);goodsNameConvert="HP bottle";break;
					case DropGoodsEnum.MP:newGoods.GetComponent<DropGoods>().InitGoods(DropGoodsEnum.MP);goodsNameConvert="Mana bottle";break;
					case DropGoodsEnum.Equip:
							// Quality stays White when no roll set it. This path never rolls
							// Orange, so the colour switch has no Orange case.
							myEquip.InitEquip(equipRandomType,equipLevel,myEquipQuality);
							
							switch (myEquip.EquipQuality)
							{
								case EquipQualityEnum.White:
									dropColor=new Color(1,1,1);
									break;
								case EquipQualityEnum.Blue:
									dropColor=new Color(0.19f,0.39f,1);
									break;
								case EquipQualityEnum.PurPle:
									dropColor=new Color(0.58f,0.24f,1);
									break;
							}
							
							newGoods.GetComponent<DropGoods>().InitGoods(
								myEquip.EquipLevel.ToString()+"."+myEquip.EquipName,
								myEquip.EquipSpriteIconName,
								dropColor,
								DropGoodsEnum.Equip);
							newGoods.GetComponent<DropGoods>().dropEquip=new Equip();
							newGoods.GetComponent<DropGoods>().dropEquip.AssignEquip(myEquip);
							goodsNameConvert=ConvertNameItem.Instance.ConverAll(myEquip.EquipName);
						break;
					case DropGoodsEnum.Ticket:
						newGoods.GetComponent<DropGoods>().InitGoods("森狱挑战门票",string.Empty,new Color(0.58f,0.24f,1),DropGoodsEnum.Ticket);
						goodsNameConvert="Ticket ";
						break;
				}
				Messenger.Broadcast<string>("AddInfo","Drop "+goodsNameConvert);
				
				
			}
		}
		
		
		// The list items are spawned separately with their own quality colours, Orange included.
		for (int i=0;i<equipList.Count;i++)
		{
			string goodsNameConvert=string.Empty;
			switch (equipList[i].EquipQuality)
			{
				case EquipQualityEnum.White:
					dropColor=new Color(1,1,1);
					break;
				case EquipQualityEnum.Blue:
					dropColor=new Color(0.19f,0.39f,1);
					break;
				case EquipQualityEnum.PurPle:
					dropColor=new Color(0.58f,0.24f,1);
					break;
				case EquipQualityEnum.Orange:
					dropColor=new Color(1,0.62f,0);
					break;
			}
			GameObject newGoods=createDropGoods(DropGoodsEnum.Equip);
			newGoods.GetComponent<DropGoods>().InitGoods(
				equipList[i].EquipLevel.ToString()+"."+equipList[i].EquipName,
				equipList[i].EquipSpriteIconName,
				dropColor,
				DropGoodsEnum.Equip);
			newGoods.GetComponent<DropGoods>().dropEquip=new Equip();
			newGoods.GetComponent<DropGoods>().dropEquip.AssignEquip(equipList[i]);
			
			goodsNameConvert=ConvertNameItem.Instance.ConverAll(equipList[i].EquipName);
			
			Messenger.Broadcast<string>("AddInfo","Drop "+goodsNameConvert);
		}
		
	}
	
	/// <summary>
	/// Searches this enemy's XML entry for its hurt and death sound names and loads them from the
	/// monster sound folder. If either is missing, the Inspector clip is kept.
	/// </summary>
	void SetMoveAndDamageAndDeathSound()
	{
		XmlNodeList nodes=xmlDoc.SelectSingleNode("怪物技能攻击").ChildNodes;
		foreach(XmlElement elements in nodes)
		{
			if (elements.Name==transform.name)
			{
				string filePath=string.Empty;
				foreach(XmlElement element in elements)
				{
					if (element.Name=="受伤声音")
					{
						filePath="Sound/怪物/"+element.InnerText;
						DamageSound=Resources.Load(filePath) as AudioClip;
						
					}
					if (element.Name=="死亡声音")
					{
						filePath="Sound/怪物/"+element.InnerText;
						DeathSound=Resources.Load(filePath) as AudioClip;
						
					}
						
				}
			}
		}
	}
	
	//生成物品
	GameObject createDropGoods(DropGoodsEnum myGoods)
	{
		// Scatters the item within x ±0.3 and y −0.2 to 0.15 around the enemy, then keeps it
		// inside the player's movement bounds.
		GameObject newGoods=Instantiate(DropGoodsUIGa[(int)myGoods],Vector3.zero,Quaternion.identity) as GameObject;
		
		Vector3 posi=transform.position+new Vector3(UnityEngine.Random.Range(-0.3f,0.3f),UnityEngine.Random.Range(-0.2f,0.15f),0);

		
		// Depth is set from the unclamped y: 0 at the lower bound and 1 at the upper, since
		// InverseLerp clamps to 0–1.
		posi.z=Mathf.InverseLerp(myControl.MoveRightDown.y,myControl.MoveLeftUP.position.y,posi.y);
		
		
		if (posi.x<=myControl.MoveLeftUP.position.x)
		{
			posi.x=myControl.MoveLeftUP.position.x;
		}
		if (posi.x>=myControl.MoveRightDown.x)
		{
			posi.x=myControl.MoveRightDown.x;
		}
		if (posi.y<=myControl.MoveRightDown.y)
		{
			posi.y=myControl.MoveRightDown.y;
		}
		if (posi.y>=myControl.MoveLeftUP.position.y)
		{
			posi.y=myControl.MoveLeftUP.position.y;
		}
		
		newGoods.transform.position=posi;
		
		return newGoods;
	}
	
	
	/// <summary>
	/// Rolls in a fixed order, critical, then dodge, then hit, then normal, and returns on the
	/// first success. So a dodge is only reached when the critical roll fails.
	/// </summary>
	ReduceHPStruct numerationTwicReduceHP(int baseReduceHP,float BJ,float MZ,float EnemyHB)
	{
		
		// Zero or negative base damage becomes a random 0–4, so weak attacks can still land.
		if (baseReduceHP<=0)
		{
			baseReduceHP=UnityEngine.Random.Range(0,5);
		}
		
		ReduceHPStruct myReduceHP=new ReduceHPStruct();
	
		float attackPercent=UnityEngine.Random.Range(0,1.0f);
		
		//暴击百分比50%
		if (attackPercent<=BJ*0.5f)
		{
			myReduceHP.reduceHP=baseReduceHP*2;
			myReduceHP.effectName="Critical";
			myReduceHP.color=new Color(1,1,0);
			return myReduceHP;
		}
		
		// Dodge succeeds when the roll is at most 0.7 times HB. An HB of 0.2 gives 14%.
		float DuckPercent=UnityEngine.Random.Range(0,1.0f);
		//闪避
		if (DuckPercent<=EnemyHB*0.7f)
		{
			myReduceHP.reduceHP=0;
			myReduceHP.color=Color.white;
			myReduceHP.effectName="Dodge";
			return myReduceHP;
		}
		
		float MatchsPercent=UnityEngine.Random.Range(0,1.0f);
	//命中
		if (MatchsPercent<=MZ)
		{
			// A hit adds 20%, truncated, so 12 becomes 14.
			myReduceHP.reduceHP=(int)(baseReduceHP*1.2f);
			myReduceHP.color=new Color(1,0.4f,0);
			myReduceHP.effectName="Hit";
			return myReduceHP;
		}
		
		//普通
		myReduceHP.reduceHP=baseReduceHP;
		myReduceHP.color=Color.red;
		
		return myReduceHP;
		
	}
	
}
