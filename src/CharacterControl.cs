/*
 * Drives the player character every frame. It turns joystick input and the attack and skill button
 * flags into animator parameters, moves the character prefab and clamps it to a rectangle, and
 * counts down potion and skill cooldowns and passive regeneration. Start finds the animators,
 * loads sounds and fills the HUD; Update then runs animControl and, unless Death is set,
 * CharacterMove, RevocerHpAndMp and CoolingSet. Attack, RunSkill and SkillAnim are one-frame
 * requests set by UI callbacks and cleared by setAnim. HP, MP and EXP change only through the
 * Add/Reduce methods, which broadcast a message and then redraw the HUD from CharacterProperty.
 */
using UnityEngine;
using System.Collections;


public class CharacterControl : MonoBehaviour {
	//动作
	[HideInInspector]
	public  bool Idle, Run, Jump, RunSkill, Attack, Damage, Death;
	
	/// <summary>
	/// One flag per CharacterSkillEnum value, indexed by its integer value; setAnim writes each one
	/// to the animator parameter named after that enum value.
	/// </summary>
	[HideInInspector]
	public bool[] SkillAnim = new bool[System.Enum.GetValues(typeof(CharacterSkillEnum)).Length];

	//游戏UI内容
	public UISprite HUDEffect;

	//角色死亡后显示返回城镇的按钮
	public GameObject DeathReturnTown;

	//角色移动控制摇杆
	public JoystackControlUI myJoystack;
	
	//角色出生坐标
	public Transform CharacterCreatePosi;
	//角色左上角跟右下角坐标
	public Transform MoveLeftUP;
	/// <summary>
	/// x is the right limit and y the lower limit in CharacterMove; MoveLeftUP supplies the left
	/// and upper limits.
	/// </summary>
	[HideInInspector]
	public Vector3 MoveRightDown;
	
	//技能冷却时间
	public float[] SkillCoolingTime;
	
	//技能冷却阴影
	public UISprite[] SkillCoolingShadeUI;
	//回血回蓝冷却阴影
	public UISprite[] RevocerHPAndMPCoolingShadeUI;
	//回血回蓝冷却时间
	public float[] RevocerHPAndMPCoolingTime;
	
	
	[HideInInspector]
	public CharacterHDTextControl myC_hdTextControl;
	[HideInInspector]
	public CharacterProperty myC_property;
	[HideInInspector]
	public CharacterKnapsack myKnapsack;
	[HideInInspector]
	public CharacterAttackControl myC_AttackControl;
	
	
	private Animator myCharacterAnim;
	private Animator myDamageCharacterAnim;
	[HideInInspector]
	public GameObject AtCharacterPrefab;
	
	[HideInInspector]
	public DamageAnimControl myDamageAnimControl;
	
	//攻击后间隔时间
	public float AttackIntervalTime = 0.45f;
	/// <summary>
	/// Time left during which Attack is forced true; each press, and every frame the button is
	/// held, refills it to AttackIntervalTime.
	/// </summary>
	private float hitIntervalTime;
	private AudioClip DamageSound,DeathSound;
	
	public float MoveSpeed = 9;
	
	/// <summary>
	/// Set together with Run while the joystick drives the character; animControl reads the
	/// previous frame's value to decide RunSkill.
	/// </summary>
	private bool isRunattack;
	private bool isAttackHit;
	
	
	//按住攻击键  一直攻击
	private bool isPressAttack;
	
	
	
	//回血和回蓝
	private float atHPAndMPRevocerTime;
	
	
	//移动速度加成
	private float moveSpeedProperty;
	//攻击速度加成
	private float attackSpeedProperty;
	
	//技能CD
	private float[] atSkillCoolingTime;
	//回血和回蓝CD
	private float[] atRevocerHPAndMPCoolingTime;
	
	
	/// <summary>
	/// Tracks whether the move clip is playing, so audio.Play and audio.Pause run only when the Run
	/// state starts or ends.
	/// </summary>
	private bool isPlayerMoveSound;
	
	// Use this for initialization
	void Start () {
		myC_hdTextControl = GetComponent<CharacterHDTextControl>();
		myC_AttackControl = GetComponent<CharacterAttackControl>();
		// The properties, the knapsack and the character prefab are all read from the object named
		// _InitCharacter.
		myC_property = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>();
		myKnapsack = GameObject.Find("_InitCharacter").GetComponent<CharacterKnapsack>();
		AtCharacterPrefab = GameObject.Find("_InitCharacter").GetComponent<CharacterProperty>().CharacterPrefab;
		AtCharacterPrefab.transform.position = CharacterCreatePosi.position;
		
		// Multiplier is the bonus plus 1, so a move-speed bonus of 0.2 gives 1.2 times the speed;
		// the attack-speed one becomes the animator speed while attacking.
		moveSpeedProperty = myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.YDSD) + 1;
		attackSpeedProperty = myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.PTGJSD) + 1;
		
		// Runtime cooldowns start at zero, so every skill and potion is ready at start.
		atSkillCoolingTime = new float[SkillCoolingTime.Length];
		atRevocerHPAndMPCoolingTime = new float[RevocerHPAndMPCoolingTime.Length];
		
		SetMoveAndDamageAndDeathSound();
		
		// Without an Animator here, a direct child of the prefab that has DamageAnimControl gives
		// the damage animator, and a grandchild with an Animator gives the main one, the last
		// match winning; otherwise one Animator serves both roles.
		if(GetComponent<Animator>() == null)
		{
			foreach(Transform t1 in AtCharacterPrefab.transform)
			{
				if(t1.GetComponent<DamageAnimControl>() != null)
				{
					myDamageCharacterAnim = t1.GetComponent<Animator>();
					myDamageAnimControl = t1.GetComponent<DamageAnimControl>();
				}
				foreach(Transform t2 in t1)
				{
					if(t2.GetComponent<Animator>() != null)
					{
						myCharacterAnim = t2.GetComponent<Animator>();
					}
				}
				
			}
		}
		else
		{
			myCharacterAnim = GetComponent<Animator>();
			myDamageCharacterAnim = myCharacterAnim;
			myDamageAnimControl = GetComponent<DamageAnimControl>();
		}
		
		
		
		// A rightward fixed direction is held for one pass of animControl and CharacterMove, which
		// turns the prefab to face right if the animator is in Idle or Run, and is then cleared.
		myJoystack.FiexdMovePosiNorm = new Vector3(1,0,0);
		
		animControl();
		CharacterMove();
		
		myJoystack.FiexdMovePosiNorm = Vector3.zero;
		
		
		//设置初始值
		myC_property.C_property.CurHp = myC_property.C_property.MaxHp;
        myC_property.C_property.CurMp = myC_property.C_property.MaxMp;
        
        myC_hdTextControl.UpdateHPCount(myKnapsack.GetPropValue(PropEnum.HPPotion));
		myC_hdTextControl.UpdateMPCount(myKnapsack.GetPropValue(PropEnum.MPPotion));
		
		myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHp,myC_property.C_property.MaxHp);
        myC_hdTextControl.UpdateMPBar(myC_property.C_property.CurMp,myC_property.C_property.MaxMp);
        myC_hdTextControl.UpdateEXPBar(myC_property.C_property.CurExp,myC_property.C_property.MaxExp);
        myC_hdTextControl.UpdateLevelUI(myC_property.C_property.Level);
        
        
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// animControl still runs after death, so setAnim keeps writing Death; movement,
		// regeneration and cooldowns stop.
		animControl();
		
		if(Death)
			return;
		
		CharacterMove();
		
		
		RevocerHpAndMp();
		CoolingSet();
	}



	//回复HP
	public void HPRevocer()
	{
		// Needs a potion, an expired slot-0 cooldown and HP below max; it heals 60% of MaxHp
		// truncated, so MaxHp 250 gives 150.
		if(myKnapsack.GetPropValue(PropEnum.HPPotion) < 1)
			return;
		
		if(atRevocerHPAndMPCoolingTime[0] <= 0)
		{
			if(myC_property.C_property.CurHp == myC_property.C_property.MaxHp)
				return;
			
			int intAdd = (int)(myC_property.C_property.MaxHp * 0.6f);
			AddHP(intAdd);
			
			atRevocerHPAndMPCoolingTime[0] = RevocerHPAndMPCoolingTime[0];
			
			myKnapsack.ReduceProp(PropEnum.HPPotion);
			myC_hdTextControl.UpdateHPCount(myKnapsack.GetPropValue(PropEnum.HPPotion));
			
			Camera.main.audio.PlayOneShot(Resources.Load("Sound/按钮/恢复血") as AudioClip,0.5f);
			myC_hdTextControl.InstanceText("+" + intAdd.ToString(),Color.red);
		}
	}
	
	//回复MP
	public void MPRevocer()
	{
		// Same as HPRevocer on cooldown slot 1; MaxMp 99 gives 59, since 59.4 is truncated.
		if(myKnapsack.GetPropValue(PropEnum.MPPotion) < 1)
			return;
		
		if(atRevocerHPAndMPCoolingTime[1] <= 0 )
		{
			if(myC_property.C_property.CurMp == myC_property.C_property.MaxMp)
				return;
			
			int intAdd = (int)(myC_property.C_property.MaxMp * 0.6f);
			AddMP(intAdd);
			
			atRevocerHPAndMPCoolingTime[1] = RevocerHPAndMPCoolingTime[1];
			
			myKnapsack.ReduceProp(PropEnum.MPPotion);
			myC_hdTextControl.UpdateMPCount(myKnapsack.GetPropValue(PropEnum.MPPotion));
			
			
			Camera.main.audio.PlayOneShot(Resources.Load("Sound/按钮/恢复魔") as AudioClip);
			myC_hdTextControl.InstanceText("+" + intAdd.ToString(),Color.blue);
		}
	}
	
	
	//增加HP    加减HP只能调用这俩个方法
	public void AddHP(int val)
	{
		// The broadcast makes the change, and the bar is then redrawn from CurHp as C_property
		// holds it.
		Messenger.Broadcast<int>("AddHP",val);
		
		//UI上的HP条更新
		myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHp,myC_property.C_property.MaxHp);
	}
	public void ReduceHP(int val)
	{
		// When CurHp is zero or below after the broadcast, PlayerDeath runs; it returns at once if
		// Death is already set.
		Messenger.Broadcast<int>("ReduceHP",val);
		
		//UI上的HP条更新
		myC_hdTextControl.UpdateHPBar(myC_property.C_property.CurHp,myC_property.C_property.MaxHp);
		
		
		//玩家掉进0血死亡
		if(myC_property.C_property.CurHp <= 0)
		{
			PlayerDeath();
		}
	}
	
	//增加MP
	public void AddMP(int val)
	{
		Messenger.Broadcast<int>("AddMP",val);
		
		//UI上的MP条更新
		myC_hdTextControl.UpdateMPBar(myC_property.C_property.CurMp,myC_property.C_property.MaxMp);
	}
	public void ReduceMP(int val)
	{
		Messenger.Broadcast<int>("ReduceMP",val);
		
		//UI上的MP条更新
		myC_hdTextControl.UpdateMPBar(myC_property.C_property.CurMp,myC_property.C_property.MaxMp);
	}
	
	//增加EXP   加减EXP只能调用这里
	public void AddExp(int val)
	{
		// The level label is redrawn along with the EXP bar, from C_property.Level.
		Messenger.Broadcast<int>("AddExp",val);
		
		//UI上的EXP条更新
		myC_hdTextControl.UpdateEXPBar(myC_property.C_property.CurExp,myC_property.C_property.MaxExp);
		//UI上的等级条更新
		myC_hdTextControl.UpdateLevelUI(myC_property.C_property.Level);
	}
	
	
	//角色动作
	void animControl()
	{	
		if(Death == false)
		{
		
			//处于攻击吟唱阶段进行移动就会释放技能
			if(isRunattack && Attack == true)
			{
				// setAnim clears Attack each frame, so here it is true only if AttackTrueUI ran
				// since then; pressing attack while running therefore sets RunSkill.
				RunSkill = true;
			}
			else
			{
				RunSkill = false;
			}
			
			//摇杆移动且没有在攻击或释放技能时  才能转变到移动动画
			if(myJoystack.MovePosiNorm != Vector3.zero && IsAttackOrSkill() == false)
			{
				// Running starts only when the joystick is off center and no attack or skill
				// request is pending.
				Run = isRunattack = true;
			}
			
			// Attack or a centered joystick stops running, overriding the branch above.
			if(Attack || myJoystack.MovePosiNorm == Vector3.zero)
			{
				Run = isRunattack = false;
			}
			
			
			
			//按下连续攻击键
			if(isPressAttack)
			{
				// While the button is held the interval is refilled every frame, so Attack stays
				// true.
				hitIntervalTime = AttackIntervalTime;
				Attack = true;
			}
			
			
			// After release, Attack stays true until the interval runs out; the default 0.45 s is
			// about 27 frames at 60 fps.
			if( hitIntervalTime > 0 )
			{
				Attack = true;
				hitIntervalTime -= Time.deltaTime;
			}
			else
			{
				hitIntervalTime = 0;
				Attack = false;
			}
			
			
			//当场景没有怪存在时状态还处于受伤状态  判断 把受伤状态让出
			if(EnemyCreateControl.EnemySumNumber == 0)
			{
				// With no enemies left, Damage is cleared so the character leaves the damage pose.
				Damage = false;
			}
		
		}
		
		setAnim();
	}
	
	//设置动作
	void setAnim()
	{
		//调整动作
		myCharacterAnim.speed = Attack?attackSpeedProperty:1;
		
		myCharacterAnim.SetBool("Run",Run);
		myCharacterAnim.SetBool("Damage",Damage);
		myCharacterAnim.SetBool("Death",Death);
		
		// While Damage is set, RunSkill, Attack and the skill parameters are not written, so the
		// animator keeps their last values.
		if(Damage == false)
		{
			myCharacterAnim.SetBool("RunSkill",RunSkill);
			myCharacterAnim.SetBool("Attack",Attack);
			
			for(int i=0;i<SkillAnim.Length;i++)
			{
				myCharacterAnim.SetBool(((CharacterSkillEnum)i).ToString(),SkillAnim[i]);
			}
		}
			
		// These requests last one frame; Run, Damage and Death stay as set.
		RunSkill = false;
		Attack = false;
		for(int i=0;i<SkillAnim.Length;i++)
		{
			SkillAnim[i] = false;
		}
	}
	
	//设置角色受创动作
	public void DamagePlayer(string DamageName)
	{
		// An empty name maps to the EmptyDamage parameter, and any other name is used as the
		// parameter itself on the damage animator; Damage also goes to the main animator at once.
		myDamageCharacterAnim.SetBool(DamageName==string.Empty?"EmptyDamage":DamageName,true);
		Damage = true;
		myCharacterAnim.SetBool("Damage",Damage);
		Camera.main.audio.PlayOneShot(DamageSound);
	}
	//角色死亡
	public void PlayerDeath()
	{
		// Repeat guard; the first call plays the sound, fades the HUD sprite to black, shows an
		// interstitial ad and shows DeathReturnTown after 4 seconds.
		if(Death == true)
			return;
		
		Camera.main.audio.PlayOneShot(DeathSound);
		
		Death = true;
		
		
		//HUD状态
		HUDEffect.color = Color.black;
		HUDEffect.GetComponent<TweenAlpha>().from = 0;
		HUDEffect.GetComponent<TweenAlpha>().to = 1;
		HUDEffect.GetComponent<UIPlayTween>().Play(true);
		
		//播放插屏广告
		AdmobControl.Instance.showInterstitial();
		
		StartCoroutine( WaitSetActive(4,DeathReturnTown,true) );
		
	}
	

	//角色移动
	void CharacterMove()
	{
		if(myJoystack == null)
			return;
		
		//设置转向
		if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle") || myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Run") )
		{	    
			// Facing changes only in Idle or Run: a positive x on the fixed direction gives 90
			// degrees, a negative x gives -90, and zero keeps the current facing.
			if(myJoystack.FiexdMovePosiNorm.x > 0)
			{	
				AtCharacterPrefab.transform.eulerAngles = new Vector3(0,90,0);
			}
			else if(myJoystack.FiexdMovePosiNorm.x < 0)
			{
				AtCharacterPrefab.transform.eulerAngles = new Vector3(0,-90,0);
			}
		}
		
		if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
		{
			if(isPlayerMoveSound == false)
			{
				audio.Play();
			}
			isPlayerMoveSound = true;
			// With MovePosiNorm (1,0,0), deltaTime 0.02, MoveSpeed 9 and multiplier 1.2, the step
			// is 0.02*9/10*1.2 = 0.0216 units.
			Vector3 move = myJoystack.MovePosiNorm * Time.deltaTime * MoveSpeed/10 * moveSpeedProperty;
			AtCharacterPrefab.transform.position += move;
		}
		else
		{
			if(isPlayerMoveSound == true)
			{
				audio.Pause();
			}
			isPlayerMoveSound = false;
		}
		
		
		//移动边界 &&   层级
		{
			// The clamp runs every frame, even when the character is not moving.
			Vector3 atCharacterPosi = AtCharacterPrefab.transform.position;
			if(atCharacterPosi.x <= MoveLeftUP.position.x)
				atCharacterPosi.x = MoveLeftUP.position.x;
			if(atCharacterPosi.x >= MoveRightDown.x)
				atCharacterPosi.x = MoveRightDown.x;
			
			
			if(atCharacterPosi.y <= MoveRightDown.y)
				atCharacterPosi.y = MoveRightDown.y;
			if(atCharacterPosi.y >= MoveLeftUP.position.y)
				atCharacterPosi.y = MoveLeftUP.position.y;
			
			
			//限制z的大小区分角色的里外层
			atCharacterPosi.z = Mathf.InverseLerp(MoveRightDown.y,MoveLeftUP.position.y,atCharacterPosi.y);
			
			AtCharacterPrefab.transform.position = atCharacterPosi;
		}
	}
	
	
	//回蓝回红
	void RevocerHpAndMp()
	{
		// After each second of accumulated time, HP and MP each gain their regen value / 60,
		// truncated, plus 1, so a value of 130 gives 3.
		if(atHPAndMPRevocerTime < 1)
		{
			atHPAndMPRevocerTime += Time.deltaTime;
		}
		else
		{
			atHPAndMPRevocerTime = 0;
			AddHP( (int)(myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.HPHFSD)/60) +1 );
			AddMP( (int)(myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.MPHFSD)/60) +1 );
		}
	}
	
	void CoolingSet()
	{
		for(int i=0;i<SkillCoolingShadeUI.Length ;i++ )
		{	
			// Slot i reads the saved skill name under Skill{i+1}IsShortcuts, and empty slots are
			// skipped; Enum.Parse throws if the name is not a CharacterSkillEnum member.
			string atSkillName = PlayerPrefs.GetString("Skill" + (i+1).ToString()+"IsShortcuts",string.Empty);
			if(atSkillName != string.Empty)
			{
				int skillIndex = (int)System.Enum.Parse(typeof (CharacterSkillEnum),atSkillName );
				
				if(atSkillCoolingTime[skillIndex] > 0)
				{
					atSkillCoolingTime[skillIndex] -= Time.deltaTime;
					
					// The shade shows the fraction left, so 3 s left of 10 gives 0.3.
					SkillCoolingShadeUI[i].fillAmount = atSkillCoolingTime[skillIndex]/SkillCoolingTime[skillIndex];
				}
				
				// A cooldown starts only once the animator is actually in that skill's state, and
				// only when none is already running.
				if(myCharacterAnim.GetCurrentAnimatorStateInfo(0).IsName(((CharacterSkillEnum)skillIndex).ToString()) && atSkillCoolingTime[skillIndex] <= 0)				//只有进入了技能动作才会进入冷却时间
				{
					atSkillCoolingTime[skillIndex] = SkillCoolingTime[skillIndex];
				}
				
			}
		}
		
		//回血回蓝
		for(int i=0;i<RevocerHPAndMPCoolingTime.Length;i++)
		{
			// Potion cooldowns count down in the same way, and index i in both arrays is the same
			// potion as in HPRevocer and MPRevocer.
			if(atRevocerHPAndMPCoolingTime[i] > 0)
			{
				atRevocerHPAndMPCoolingTime[i] -= Time.deltaTime;
					
				RevocerHPAndMPCoolingShadeUI[i].fillAmount = atRevocerHPAndMPCoolingTime[i]/RevocerHPAndMPCoolingTime[i];
			}
		}
	}
	
	//根据角色设置对应的移动  受创  死亡的音效
	void SetMoveAndDamageAndDeathSound()
	{
		string move = "Sound/角色/";
		string death = "Sound/角色/";
		string damag = "Sound/角色/";
		// A character type not listed leaves each path as the bare folder.
		switch(myC_property.CharacterType)
		{
			case AtCharacterTypeEnum.SJS_Man:
			move += "SJSManMove";
			death += "DeathMan";
			damag += "DamageMan";
			break;
			
			case AtCharacterTypeEnum.SJS_Woman:
			move += "SJSWomanMove";
			death += "DeathWoman";
			damag += "DamageWoman";
			break;
			
			case AtCharacterTypeEnum.MJK_Man:
			move += "MJKManMove";
			death += "DeathMan";
			damag += "DamageMan";
			break;
			
			case AtCharacterTypeEnum.MJK_Woman:
			move += "MJKWomanMove";
			death += "DeathWoman";
			damag += "DamageWoman";
			break;
		}
		
		AudioClip moveClip = Resources.Load(move) as AudioClip;
		
		DamageSound = Resources.Load(damag) as AudioClip;
		DeathSound = Resources.Load(death) as AudioClip;
		
		audio.clip = moveClip;
	}
	
	bool IsAttackOrSkill()
	{
		if(Attack)
			return true;
		for(int i=0;i<SkillAnim.Length;i++)
		{
			if(SkillAnim[i] == true)
				return true;
		}
		return false;
	}
	
	
	
	//攻击
	public void AttackTrueUI()
	{
		if(Death)
			return;
		
		// Ignored after death; a press starts the held flag and refills the interval at once.
		Attack = isPressAttack = true;
		hitIntervalTime = AttackIntervalTime;
	}
	public void AttackFalseUI()
	{
		// Release only stops the refill, so animControl keeps Attack true until hitIntervalTime
		// runs out.
		Attack = isPressAttack = false;
	}
	
	
	//技能
	public void Skill1TrueUI()
	{
		//检测技能是否是空的
		string skill1 = PlayerPrefs.GetString("Skill1IsShortcuts",string.Empty);
		if(skill1 == string.Empty)
			return;
		int skillIndex = (int)System.Enum.Parse(typeof (CharacterSkillEnum),skill1 );
		
		
		
		// A skill is requested only if it is learned, MP is enough and its cooldown is over;
		// setAnim takes the request on its next run.
		if(myC_property.IsLearnSkill((CharacterSkillEnum)skillIndex) && myC_AttackControl.IsEnoughMPReleaseSkill(skill1) && atSkillCoolingTime[skillIndex] <= 0)
		{
			 SkillAnim[skillIndex] = true;
		}
	}
	public void Skill2TrueUI()
	{
		string skill2 = PlayerPrefs.GetString("Skill2IsShortcuts",string.Empty);
		if(skill2 == string.Empty)
			return;
		int skillIndex = (int)System.Enum.Parse(typeof (CharacterSkillEnum),skill2 );
		
		// Same check for shortcut slot 2.
		if(myC_property.IsLearnSkill((CharacterSkillEnum)skillIndex) && myC_AttackControl.IsEnoughMPReleaseSkill(skill2)&& atSkillCoolingTime[skillIndex] <= 0)
		{
			 SkillAnim[skillIndex] = true;
		}
	}
	public void Skill3TrueUI()
	{
		string skill3 = PlayerPrefs.GetString("Skill3IsShortcuts",string.Empty);
		if(skill3 == string.Empty)
			return;
		int skillIndex = (int)System.Enum.Parse(typeof (CharacterSkillEnum),skill3 );
		
		// Same check for shortcut slot 3.
		if(myC_property.IsLearnSkill((CharacterSkillEnum)skillIndex) && myC_AttackControl.IsEnoughMPReleaseSkill(skill3) && atSkillCoolingTime[skillIndex] <= 0)
		{
			 SkillAnim[skillIndex] = true;
		}
	}
	
	
	//等待一定时间后触发的状态修改
	IEnumerator WaitSetActive(float waitTime,GameObject ga,bool state)
	{
		yield return new WaitForSeconds(waitTime);
		// Runs once the wait ends, so the object changes state after a delay.
		ga.SetActive(state);
	}
	
}
