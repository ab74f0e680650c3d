/*
 * Holds an enemy's stats, computed once by InitProperty from level, per-monster multipliers and
 * battlefield rank. ReduceHp applies damage and updates the enemy's own health text and, for
 * bosses, the shared boss bar. The spawner calls InitProperty right after instantiating, before
 * Unity calls Start, so Start can pass the ready HP values to the boss bar.
 */
using UnityEngine;

public class EnemyProperty : MonoBehaviour {
	[HideInInspector]
	public HPTextControl hptextC;						/*血量显示*/
	[HideInInspector]
	public BossHPBarControl bosshpTextC;				/*boss前置显示*/

	private int level;									/*等级*/
	private int maxHp;									/*最大生命值*/
	private int curHp;									/*当前生命值*/
	private int atk;									/*攻击力*/
	private int def;									/*防御力*/
	private int exp;									/*经验值*/
	private bool isBoss;								/*是否是Boss*/
	private ScreenRankEnum enemyRank;					/*战场级别*/

	/// <summary>
	/// Indexed by the rank enum's integer value, so ranks must map to 0 through 3.
	/// </summary>
	private float[] RankHPMultiply = new float[]{1f , 1.2f , 1.5f , 2.0f};
	private float[] RankATKMultiply = new float[]{1 , 1.05f , 1.1f , 1.2f};
	private float[] RankDEFMultiply = new float[]{1 , 1.08f , 1.15f , 1.3f};
	private float[] RankEXPMultiply = new float[]{1 , 1.3f , 2.0f , 2.5f};

	public int Level									/*获取等级*/
	{
		get
		{
			return level;
		}
	}

	public int MaxHp									/*获取最大生命*/
	{
		get
		{
			return maxHp;
		}
	}

	public int ATK										/*获取攻击力*/
	{
		get
		{
			return atk;
		}
	}

	public int DEF										/*获取防御力*/
	{
		get
		{
			return def;
		}
	}

	public int Exp										/*获取经验值*/
	{
		get
		{
			return exp;
		}
	}

	public bool IsBoss									/*获取是否是Boss*/
	{
		get
		{
			return isBoss;
		}

		set{
			isBoss = value;
		}
	}

	public ScreenRankEnum EnemyRank						/*获取战场级别*/
	{
		get
		{
			return enemyRank;
		}
		set
		{
			enemyRank = value;
		}
	}

	/*初始化自身属性*/
	void Start () 
	{
		bosshpTextC = GameObject.Find ("BossHPUI").GetComponent<BossHPBarControl> ();
		foreach (Transform chd in transform) 
		{
			if(chd.GetComponent<HPTextControl>() != null)
			{
				hptextC = chd.GetComponent<HPTextControl>();
				// Name text is green for enemies spawned at an x scale other than 1.
				hptextC.nameColor = transform.localScale.x != 1 ? Color.green : Color.white;
			}
		}
		if (isBoss) {
			bosshpTextC.InitBoosBar(curHp , maxHp , transform.name , level);
		}
	}
	
	/*初始化全体入口函数*/
	public void InitProperty(int mylevel , float HPMultiply , float ATKMultiply
	                        , float DEFMultiply , bool isboss , ScreenRankEnum myRank)
	{
		// A monster given its own ATK or DEF multiplier above 1 skips the rank bonus for that
		// stat; the arrays belong to each instance, so other enemies keep their bonus.
		if (ATKMultiply > 1) 
		{
			RankATKMultiply[(int)myRank] = 1f;
		}
		if (DEFMultiply > 1) 
		{
			RankDEFMultiply[(int)myRank] = 1f;
		}
		enemyRank = myRank;
		level = mylevel;
		// Level 10, multipliers 1, rank 1: HP 1650 × 1.2 = 1980, ATK 300 × 1.05 = 315, DEF 350 ×
		// 1.08 = 378, EXP 40 × 1.3 = 52, or 440 × 1.3 = 572 for a boss.
		maxHp = (int)((level * level * 2.5f + level * 150 - 100) * HPMultiply * RankHPMultiply[(int)myRank]);
		curHp = maxHp;
		atk = (int)(level * 30 * ATKMultiply * RankATKMultiply[(int)myRank]);
		def = (int)((level * level + level * 25) * DEFMultiply * RankDEFMultiply[(int)myRank]);

		/*boss经验公式*/
		exp = (int)((isboss == true ? (level * level * 0.2 + 20) * 11:level * level * 0.2f + 20) * RankEXPMultiply[(int)myRank]);

		isBoss = isboss;
		GetComponent<EnemyAI>().IsEnrage = isboss;
	}

	/*生命扣除函数*/
	public void ReduceHp(int value)
	{
		value = Mathf.Abs (value);
		// Zero damage after Abs becomes a random 0 to 9, because the int Random.Range excludes 10.
		if (value <= 0) {
						value = Random.Range(0,10);
				}
		curHp -= value;
		if (curHp <= 0) 
		{
			GetComponent<EnemyAttackControl>().Death();
			curHp = 0;
		}
		hptextC.UpdateBar (curHp, MaxHp);

		if (IsBoss == true) {
			bosshpTextC.UpdateBossBar(curHp , maxHp);		
		}
	}
}
