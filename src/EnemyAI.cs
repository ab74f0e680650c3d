/*
 * Runs an enemy each frame in this order: EnemyAIControl chooses the state and target, EnemyMove
 * steps toward it, and SetAnim pushes the flags to the Animator. The first phase is a random fall
 * wait. After that, damage or death freezes the decision. Otherwise an enraged enemy alternates
 * idling and tracking the character and attacks when in range, while a calm enemy wanders to
 * random nearby points and may become enraged. The movePosi setter adds the current attack offset
 * and clamps targets to the CharacterControl bounds. SetAnim clears Run and Attack after each
 * push, so they act as one-frame requests.
 */
using UnityEngine;
using System;

public class EnemyAI : MonoBehaviour
{
	private const float DiscoverCharacterDist=2f;
	private bool isEnrage;
 	public bool IsEnrage
	{
		get{return isEnrage;}
		set{isEnrage=value;}	
	}
	
	public float MoveSpeed=4f;
	private bool isOnePosi=true;
	private float atAttackDist;
	
	private bool Idle;
	/// <summary>
	/// There is one flag per attack slot. Slot 0 drives "Attack" and slot i drives "Skill"+i.
	/// </summary>
	private bool[] Attack;
	private bool Run;
	private bool damage;
	public bool Damage
	{
		get{return damage;}
		set{damage=value;}
	}
	private bool death;
	public bool Death
	{
		get{return death;}
		set{death=value;}
	}
	private int attackSize;
	
	private CharacterControl MyCharacterControl;
	private Vector3 MoveLeftUP;
	private Vector3 MoveRightDown;
	private Transform CharacterPosi;
	/// <summary>
	/// These are per-slot offsets fixed in Start. X lies between half the slot's MaxAttackDist plus
	/// 0.1 and the full distance, and Y lies within ±0.1.
	/// </summary>
	private float[] AttackOffsetPosiXS;
	private float[] AttackOffsetPosiYS;
	private float COffsetPosiX;
	private float COffsetPosiY;


	private Vector3 mPosi;
	private Vector3 movePosi
	{
		get
		{
			return mPosi;
		}
		set
		{
			// When the target is the enemy's own position (idle), no offset is added, so standing
			// still does not drift.
			if(value!=transform.position)
			{
				value+=new Vector3(COffsetPosiX,COffsetPosiY,0);
			}
			
			
			// The clamp keeps x between MoveLeftUP.x and MoveRightDown.x, and y between
			// MoveRightDown.y and MoveLeftUP.y.
			if(value.x<=MoveLeftUP.x)
			{
				value.x=MoveLeftUP.x;	
			}
			if(value.x>=MoveRightDown.x)
			{
				value.x=MoveRightDown.x;
			}
			if(value.y<=MoveRightDown.y)
			{
				value.y=MoveRightDown.y;
			}
			if(value.y>=MoveLeftUP.y)
			{
				value.y=MoveLeftUP.y;
			}
			
			mPosi=value;
		}
	}
	private bool isReachMovePosi;
	private Animator myEnemyAnim;
	private Animator myDamageEnemyAnim;
	[HideInInspector]
	public DamageAnimControl myDamageAnimControl;
	private EnemyAttackControl myAttackControl;
	private bool isBoss;
	private float idleWaitTime;
	private float trackTime;
	private float attackWaitTime;
	private AttackTypeEnum atAttackType;
	private bool atAttackIsRelease;
	private int attackIndex;
	private bool IsPlayFall;
	
	// Use this for initialization
	void Start () {
		MyCharacterControl=GameObject.Find("CharacterControl").GetComponent<CharacterControl>();
		MoveLeftUP=MyCharacterControl.MoveLeftUP.position;
		MoveRightDown=MyCharacterControl.MoveRightDown;
		myAttackControl=GetComponent<EnemyAttackControl>();
		attackSize=GetComponent<EnemyAttackControl>().AttackSize;
		CharacterPosi=GameObject.Find("CharacterPrefabModel").GetComponent<Transform>();
		isBoss=GetComponent<EnemyProperty>().IsBoss;
		Attack=new bool[attackSize];
	
		//判断自身是否有动画
		if(GetComponent<Animator>()==null)
		{
			// An Animator on a direct child becomes the damage animator with its
			// DamageAnimControl. An Animator on a grandchild becomes the main animator. A later
			// match overwrites an earlier one.
			foreach(Transform tran1 in transform)
			{
				if(tran1.GetComponent<Animator>()!=null)//判断第二层是否有动画
				{
					myDamageEnemyAnim=tran1.GetComponent<Animator>();
					myDamageAnimControl=tran1.GetComponent<DamageAnimControl>();
				}
				
				foreach(Transform tran2 in tran1)//判断第三层是否有动画
				{
					if(tran2.GetComponent<Animator>()!=null)
					{
						myEnemyAnim=tran2.GetComponent<Animator>();
					}
				}
			}
		}
		else
		{
			myEnemyAnim=GetComponent<Animator>();	
			myDamageEnemyAnim=myEnemyAnim;
			myDamageAnimControl=GetComponent<DamageAnimControl>();
		}
		
		//自动设置z坐标
		Vector3 tmPosi=transform.position;
		// Example: bounds y from -2 to 2 and y = 0 give z = 0.5. Values outside the bounds clamp
		// to 0 or 1.
		tmPosi.z=Mathf.InverseLerp(MoveRightDown.y,MoveLeftUP.y,transform.position.y);
		transform.position=tmPosi;

		AttackOffsetPosiXS=new float[attackSize];
		AttackOffsetPosiYS=new float[attackSize];
		//初始化移动位置
		float tempX=UnityEngine.Random.Range(transform.position.x-1f, transform.position.x+1f);
		float tempY=UnityEngine.Random.Range(transform.position.y-1f, transform.position.y+1f);
		movePosi=new Vector3(tempX,tempY,0);
		
		//设置动画随机偏移值
		for(int i=0;i<attackSize;i++)
		{
			AttackOffsetPosiXS[i]=UnityEngine.Random.Range(myAttackControl.MaxAttackDist[i]/2f+0.1f,myAttackControl.MaxAttackDist[i]);
			AttackOffsetPosiYS[i]=UnityEngine.Random.Range(-0.1f,0.1f);
		}
		
		// The integer Range gives 0–4 seconds, which EnemyAIControl counts down before any other
		// behaviour.
		myDamageEnemyAnim.SetFloat("FallTime",(float)UnityEngine.Random.Range(0,5));
		myDamageEnemyAnim.SetBool("NoFall",false);
 	}
	
	// Update is called once per frame
	void Update () {
		EnemyAIControl();
		EnemyMove();
		SetAnim();
		
	}
	
	public void DamagePlayer(string DamageName)
	{
		myDamageEnemyAnim.SetBool(DamageName,true);
		Damage=true;
		myEnemyAnim.SetBool("Damage",Damage);
	}
	
	private void EnemyAIControl()
	{
		if(!IsPlayFall)
		{
			// The Animator float itself serves as the countdown timer.
			myDamageEnemyAnim.SetFloat("FallTime",myDamageEnemyAnim.GetFloat("FallTime")-Time.deltaTime);
			if(myDamageEnemyAnim.GetFloat("FallTime")<=0)
			{
				IsPlayFall=true;
			}
			return;
		}
		
		// A fresh 1–3 s attack wait is rolled on every damaged frame, so the enemy cannot strike
		// the moment it recovers.
		if(myDamageAnimControl.IsDamage||Death)
		{
			Damage=Death?false:true;
			isEnrage=true;//设置激怒状态
			attackWaitTime=UnityEngine.Random.Range(1f,3f);
			return;
		}
		Damage=false;
	 
		//判断是否已到移动位置
		isReachMovePosi=new Vector2(transform.position.x,transform.position.y)==new Vector2(movePosi.x,movePosi.y)?true:false;
		//设置启动动画状态
		if(!isReachMovePosi)
		{
			Run=true;
		}
		 
		//设置状态机
		if(MyCharacterControl.Death)
		{
			// This takes effect in the same frame, sending control to the calm branch below.
			isEnrage=false;
		}
	 
		bool isEnrageSelf=false;
		if(isEnrage)//激怒状态
		{	
			if(isReachMovePosi)
			{	
				if(myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle")||myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
				{
					 
					transform.eulerAngles=new Vector3(0,CharacterPosi.position.x<transform.position.x?-90:90,0);
				}
			}
			 
			 
			//跟踪角色
			Vector3 targetPosi=CharacterPosi.position;
			// For a boss, a new tracking window is 0–2 s with no idle time. For other enemies it
			// is 1–3 s of idle, then 2–5 s of tracking. trackTime only runs out once the idle time
			// is used up.
			if(trackTime<=0f)
			{
				trackTime=isBoss?UnityEngine.Random.Range(0f,2f):UnityEngine.Random.Range(2f,5f);
 				idleWaitTime=isBoss?0:UnityEngine.Random.Range(1f,3f);
			}
			
			if(idleWaitTime<=0)
			{
				trackTime-=Time.deltaTime;
			}
			
			idleWaitTime-=Time.deltaTime;
			
			//移动位置
			movePosi=idleWaitTime>0f?transform.position:targetPosi;
			 
			//攻击
			if(atAttackIsRelease)
			{		
				// After an attack is issued, the next frame picks a new random slot and offset.
				// Before the first attack, slot 0 is used with zero offsets.
				atAttackIsRelease=false;
				attackIndex=UnityEngine.Random.Range(0,attackSize); //随机产生释放技能
				COffsetPosiY=AttackOffsetPosiYS[attackIndex];
				COffsetPosiX=CharacterPosi.position.x>transform.position.x?-AttackOffsetPosiXS[attackIndex]:AttackOffsetPosiXS[attackIndex];
			}
			
			
			// The range is checked against the current slot's MaxAttackDist. The wait counts down
			// only while in range.
			if(Vector2.Distance(new Vector2(transform.position.x,transform.position.y),new Vector2(CharacterPosi.position.x,CharacterPosi.position.y))<=myAttackControl.MaxAttackDist[attackIndex])
			{	
			 	if(attackWaitTime<=0)
				{
	 				myAttackControl.SkillInAttackParameterSet(transform.position,attackIndex==0?"Attack":"Skill"+attackIndex);
					Attack[attackIndex]=true;
					atAttackIsRelease=true;
				}
				else
				{
					attackWaitTime-=Time.deltaTime;	
				}				
			 
				if(atAttackIsRelease)
				{
					// A boss waits 1–4 s (integer Range); other enemies wait 5–13 s.
					attackWaitTime=isBoss?UnityEngine.Random.Range(1,5):UnityEngine.Random.Range(5f,13f);
				}
			}
	 
			//朝向目标
			if(myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle")||myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
			{
				 	
				transform.eulerAngles=new Vector3(0,CharacterPosi.position.x<transform.position.x?-90:90,0);
			}
		}
		else
		{
			// Offsets are cleared so wander targets are used as given.
			COffsetPosiX=COffsetPosiY=0;
			 
		 
			//随机产生进入激怒状态
			int enrageRollMax=isOnePosi?5:2;
			
			int enrageRoll=UnityEngine.Random.Range(1,11);
			
			if(isReachMovePosi)//等待
			{
				//随机产线等待时间
				if(isOnePosi)
				{
					// On the first frame the wait is 0, 1 or 2 seconds. Later waits are 2–5 s and
					// are counted down.
					idleWaitTime=UnityEngine.Random.Range(0,3);
				}
				else
				{	
					if(idleWaitTime<=0f)
					{
						idleWaitTime=UnityEngine.Random.Range(2,6);
					}
					else
					{
						idleWaitTime-=Time.deltaTime;
					}
				}
				//产生移动位置
				if(idleWaitTime<=0f)
				{
					isEnrageSelf=enrageRoll>=1&&enrageRoll<=enrageRollMax?true:false;
					
					if(isEnrageSelf&&!isOnePosi)
					{
						isEnrage=true;
					}
					else
					{
 						float tempX=UnityEngine.Random.Range(transform.position.x-1f, transform.position.x+1f);
						float tempY=UnityEngine.Random.Range(transform.position.y-1f, transform.position.y+1f);
						movePosi=new Vector3(tempX,tempY,0);
						isEnrage=false;
					}
				}
			}
		}
		
		//设置判断属性
		isOnePosi=false;
	}
	
	private void EnemyMove()
	{
		//判断已到目标位置
		if(isReachMovePosi||Damage)
		{
			return;
		}
		
		//移动
		Vector2 vec2=Vector2.MoveTowards(new Vector2(transform.position.x,transform.position.y),new Vector2(movePosi.x,movePosi.y),MoveSpeed*Time.deltaTime/10f);
		Vector3 tvec3=new Vector3(vec2.x,vec2.y);
		//设置层
		tvec3.z=Mathf.InverseLerp(MoveRightDown.y,MoveLeftUP.y,transform.position.y);	
	
		if(myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle")||myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
		{
			// The facing here follows the movement direction only when calm. While enraged,
			// EnemyAIControl faces the character.
			if(!isReachMovePosi&&!isEnrage)
			{
				if(tvec3.x>transform.position.x)
				{
 					transform.eulerAngles=new Vector3(0,90,0);
				}
				else if(tvec3.x<transform.position.x)
				{
 					transform.eulerAngles=new Vector3(0,-90,0);
				}
			}
		}
		
		// Position changes only while the Animator is in the Run state, so the enemy stays in
		// place during attack or damage states.
		if(myEnemyAnim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
		{
			transform.position=tvec3;
		}
	}
	
	private void SetAnim()
	{
		myEnemyAnim.SetBool("Attack",Attack[0]);
		if(Attack.Length>1)
		{
			for(int i=1;i<Attack.Length;i++)
			{
				myEnemyAnim.SetBool("Skill"+i,Attack[i]);
			}
		}
		myEnemyAnim.SetBool("Run",Run);
		myEnemyAnim.SetBool("Damage",Damage);
		myEnemyAnim.SetBool("Death",Death);
		
		// The Run and Attack flags are cleared after being pushed, so EnemyAIControl must request
		// them again each frame.
		SetAnyStateFalse();
 	}
	
	private void SetAnyStateFalse()
	{
		Idle=Run=false;
		for(int i=0;i<Attack.Length;i++)
		{
			Attack[i]=false;
		}
	}
}
