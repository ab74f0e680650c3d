/*
 * Builds a character's five base stats from level and per-stat rates, then adds equipment bonuses
 * and derives secondary stats from the totals. It also tracks experience, HP and MP.
 * InitializeProperty must run first so the rates exist. Any level change or base-gear change goes
 * through UpdateProperty, which rebuilds base stats, then max HP/MP, then secondary stats, in that
 * order. Level and experience are also written to PlayerPrefs.
 */
using UnityEngine;
using System;

public class BaseProperty {
	//等级
	private int _level;

	/// <summary>
	/// Arrays are sized by enum count and indexed by (int)enum, so enum values must run 0..n-1
	/// without gaps.
	/// </summary>
	private int[] _baseProperty = new int[Enum.GetValues(typeof(BasePropertyEnum)).Length];
	private float[] _secondProperty = new float[Enum.GetValues(typeof(SecondPropertyEnum)).Length];

	private float[] _basePropertyRate = new float[Enum.GetValues(typeof(BasePropertyEnum)).Length];//基础属性比例

	/// <summary>
	/// Gear bonuses are kept apart from level-derived values, so UpdateProperty can overwrite the
	/// latter without losing equipment.
	/// </summary>
	private int[] Equip_baseProperty = new int[Enum.GetValues(typeof(BasePropertyEnum)).Length];
	private float[] Equip_secondProperty = new float[Enum.GetValues(typeof(SecondPropertyEnum)).Length];

	private int _curExp;//当前经验值

	
	private int _curHP;//当前血量
	private int _maxhp;


	private int _curMP;
	private int _maxmp;




	public int MaxExp{
		get{ 
			// At level 10: 1000 + 1500 = 2500 experience for the next level.
			return Level*Level*Level+Level*150;
		}
	}


	//预留接口
	public int Level {
		get {
			return _level;
		}
		// Recomputes stats, saves the level, then refills HP and MP against the new maximums.
		set {
			_level = value;
			UpdateProperty();
			PlayerPrefs.SetInt("CharacterLevel",value);

			CurHp = MaxHp;
			CurMp = MaxMp;
		}
	}

	public int CurExp{
		get
		{
			return _curExp;
		}
		set
		{
			_curExp=value;

		}
	}



	public int MaxHp{
		get{


			return _maxhp;

		}


	}

	public int MaxMp{
		get{
			return _maxmp;
		}
	
	}

	public int CurHp{
		get{
			return _curHP;
		}	
		set{
			// Clamps to 0..MaxHp; for example, -5 stores 0.
			if(value<0)
				value=0;
			if(value>MaxHp)
				value=MaxHp;
			_curHP=value;

		}
	}

	public int CurMp{
		get{
			return _curMP;		
		}
		set{
			if(value<0)
				value=0;
			if(value>MaxMp)
				value=MaxMp;
			_curMP=value;
		}
	
	
	}




	//增加角色经验公式
	public void AddExp(int val){
	
		// At level 80 or above, incoming experience is dropped, and any remainder is cleared after
		// the loop.
		if (Level >= 80) {
						val = 0;
				}
		// Each pass folds held experience into val, subtracts the current threshold and levels up
		// through the setter, so one gain can raise several levels. For example, at level 1
		// (MaxExp 151) holding 100 and gaining 300: val becomes 400, then 249 after subtracting
		// 151, at level 2 (MaxExp 308). The loop stops and 249 is kept.
		while((val+_curExp>=MaxExp)){
			val = val+CurExp;

			_curExp=0;
			val=val-MaxExp;
			Level++;

		}

		_curExp=_curExp+val;

		if (Level >= 80) {
			_curExp =0;


				}
		
		PlayerPrefs.SetInt("CurExp",_curExp);
		
	}



	public void InitializeProperty(int level, float[] propertyRate)//翻新版玩家预留接口
	{
		// propertyRate needs at least one entry per BasePropertyEnum value, or the indexing
		// throws.
		for (int i = 0; i < _basePropertyRate.Length; i++) {
			
			_basePropertyRate[i]=propertyRate[i];
		}
		
		Level = level;
		UpdateProperty ();

	}



	#region 属性获取和设置方法

	/// <summary>
	/// 获取基础属性
	/// </summary>
	public int GetBasePropertyValue (BasePropertyEnum PropertyIndex) {
		// Returns the gear-adjusted total.
		return _baseProperty [ (int)PropertyIndex] + Equip_baseProperty[(int)PropertyIndex];
	}

	/// <summary>
	/// 获取附加属性
	/// </summary>
	public float GetSecondPropertyValue (SecondPropertyEnum PropertyIndex) {


		return _secondProperty[(int)PropertyIndex]+ Equip_secondProperty[(int)PropertyIndex];
	}

	public void SetEquipBasePropertyValue (BasePropertyEnum PropertyIndex,int val) {
		Equip_baseProperty [(int)PropertyIndex] = val;
		// Recomputing here also refills current HP and MP.
		UpdateProperty ();
	}

	/// <summary>
	/// 获取附加属性
	/// </summary>
	public void SetEquipSecondPropertyValue (SecondPropertyEnum PropertyIndex,float val) {
		// No recompute is needed, since GetSecondPropertyValue adds secondary gear only when read.
		Equip_secondProperty [(int)PropertyIndex] = val;
	}



	public void Add_EquipBasePropertyValue(BasePropertyEnum PropertyIndex,int val)
	{
		Equip_baseProperty [(int)PropertyIndex] = Equip_baseProperty [(int)PropertyIndex]+val;
		UpdateProperty ();

	}

	public void Add_EquipSecondPropertyValue(SecondPropertyEnum PropertyIndex,float val)
	{
		Equip_secondProperty[(int)PropertyIndex] = Equip_secondProperty[(int)PropertyIndex] +val;

	}

	public void Del_EquipBasePropertyValue(BasePropertyEnum PropertyIndex,int val)
	{
		Equip_baseProperty[(int)PropertyIndex] = Equip_baseProperty[(int)PropertyIndex] -val;
		UpdateProperty ();
	
	}
	public void Del_EquipSecondPropertyValue(SecondPropertyEnum PropertyIndex,float val)
	{
		Equip_secondProperty[(int)PropertyIndex] = Equip_secondProperty[(int)PropertyIndex] -val;
	
	}


	#endregion


	/// <summary>
	/// 更新属性（翻新版）
	/// </summary>
	public void UpdateProperty () {
		for (int a = 0; a < _baseProperty.Length; a++) {
			// Level 10 with rate 0.5 gives (int)(10*6*0.5*2) = 60. The cast truncates.
			_baseProperty [a] = (int)(_level * 6 * _basePropertyRate [a] * 2f);

		}


		// Consituion 60 at level 10 gives 600 + 20 = 620 max HP.
		_maxhp = GetBasePropertyValue (BasePropertyEnum.Consituion) * 10 + _level * 2;
		_maxmp = GetBasePropertyValue (BasePropertyEnum.Willpower) * 10 + _level * 2;


		_curHP = _maxhp;
		_curMP = _maxmp;


		UpdateAddProperty ();
	}





	// 预留接口，更新附加属性
	private void UpdateAddProperty () {
		// Gear-adjusted totals feed every formula below.
		float Might=_baseProperty [(int)BasePropertyEnum.Might] + Equip_baseProperty [(int)BasePropertyEnum.Might];
		float Wit=_baseProperty [(int)BasePropertyEnum.Wit] + Equip_baseProperty [(int)BasePropertyEnum.Wit];
		float Nimbleness=_baseProperty [(int)BasePropertyEnum.Nimbleness] + Equip_baseProperty [(int)BasePropertyEnum.Nimbleness];
		float Consituion=_baseProperty [(int)BasePropertyEnum.Consituion] + Equip_baseProperty [(int)BasePropertyEnum.Consituion];
		float Willpower=_baseProperty [(int)BasePropertyEnum.Willpower] + Equip_baseProperty [(int)BasePropertyEnum.Willpower];


		// Square-root terms flatten as stats grow; for example, Nimbleness 40 gives BJ =
		// sqrt(4)*0.01 = 0.02.
		_secondProperty [(int)SecondPropertyEnum.FYL] = (float)Math.Sqrt (Nimbleness * 0.5f + Might * 0.1f) * 0.0055f;

		_secondProperty [(int)SecondPropertyEnum.BJ] = (float)Math.Sqrt (Nimbleness * 0.1f) * 0.01f;

		_secondProperty [(int)SecondPropertyEnum.HB] = (float)Math.Sqrt (Might * 0.1f + Nimbleness * 0.3f) * 0.005f;

		// Linear term: Might 10 alone gives (23)*0.8 = 18.4.
		_secondProperty [(int)SecondPropertyEnum.GJL] = (Might * 2.3f + Nimbleness * 0.5f + Wit * 0.2f) * 0.8f;

		_secondProperty [(int)SecondPropertyEnum.MZ] = (Wit * 2.2f + Might * 0.1f + Nimbleness * 0.2f) * 0.8f;

		_secondProperty [(int)SecondPropertyEnum.PTGJSD] = (float)Math.Sqrt (Nimbleness * 0.5f) * 0.0029f;

		_secondProperty [(int)SecondPropertyEnum.YDSD] = (float)Math.Sqrt (Nimbleness * 0.15f + Wit * 0.05f) * 0.01f;

		_secondProperty [(int)SecondPropertyEnum.MPHFSD] = (Might * 0.05f + Wit * 0.4f)*3f;
		_secondProperty [(int)SecondPropertyEnum.HPHFSD] = (Consituion * 0.1f + Willpower * 0.4f)*3f;

	}

	#region 测试代码
	/// <summary>
	/// Logs gear-adjusted stats and experience.
	/// </summary>
	public void DebugProperty()
	{

		Debug.Log("力量:" + GetBasePropertyValue(BasePropertyEnum.Might));
		Debug.Log("智力:" + GetBasePropertyValue(BasePropertyEnum.Wit));
		Debug.Log("敏捷:" + GetBasePropertyValue(BasePropertyEnum.Nimbleness));
		Debug.Log("体质:" + GetBasePropertyValue(BasePropertyEnum.Consituion));
		Debug.Log("精神:" + GetBasePropertyValue(BasePropertyEnum.Willpower));

		Debug.Log("暴击率:" + GetSecondPropertyValue(SecondPropertyEnum.BJ));
		Debug.Log("回避率:" + GetSecondPropertyValue(SecondPropertyEnum.HB));
		Debug.Log("命中率:" + GetSecondPropertyValue(SecondPropertyEnum.MZ));
		Debug.Log("攻击力:" + GetSecondPropertyValue(SecondPropertyEnum.GJL));
		Debug.Log("防御力:" + GetSecondPropertyValue(SecondPropertyEnum.FYL));
		Debug.Log("普通攻击速度:" + GetSecondPropertyValue(SecondPropertyEnum.PTGJSD));
		Debug.Log("移动速度:" + GetSecondPropertyValue(SecondPropertyEnum.YDSD));
		Debug.Log("HP恢复速度:" + GetSecondPropertyValue(SecondPropertyEnum.HPHFSD));
		Debug.Log("MP恢复速度:" + GetSecondPropertyValue(SecondPropertyEnum.MPHFSD));

		Debug.Log("MAX经验:" + MaxExp);
		Debug.Log("Cur经验:" + CurExp);
	}
	#endregion


}
