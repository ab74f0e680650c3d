/*
 * Checks each frame whether an enemy shot has reached the character. A hit needs the character
 * within 0.1 of MovePosi horizontally and within 0.15 of the shooter's AttackOriginY vertically.
 * On a hit, the shot destroys itself and applies damage from the shooter's ATK against the
 * character's FYL value, with a dodge roll from HB in numerationTwicReduceHP.
 */
using UnityEngine;

public class EnemyMoveAttack : MonoBehaviour {
	public float hurtPercent = 1f;

	public Transform MovePosi;				/*位置坐标*/
	private Transform AtCharacterPosi;		/*人物坐标*/
	[HideInInspector]
	public float AttackOriginY;				/*发射者Y坐标*/
	[HideInInspector]
	public EnemyProperty myEnemyProperty;	/*发射者属性*/
	private CharacterControl myControl;

	struct ReduceHPStruct									/*减血效果结构体*/
	{
		public int reduceHP;								/*减少血量*/
		public string effectName;							/*效果名*/
		public Color color;									/*减少颜色*/

		public ReduceHPStruct(int re , string eff , Color col)
		{
			reduceHP = re;
			effectName = eff;
			color = col;
		}
	}

	/*初始化*/
	void Start () 
	{
		AtCharacterPosi = GameObject.Find ("CharacterControl").GetComponent<CharacterControl> ().AtCharacterPrefab.transform;
		if (GameObject.Find ("CharacterControl") != null) 
		{
			myControl = GameObject.Find ("CharacterControl").GetComponent<CharacterControl>();
		}
	}
	
	void Update () 
	{
		if (Mathf.Abs (AtCharacterPosi.position.x - MovePosi.position.x) <= 0.1f) 
		{
			if(Mathf.Abs (AtCharacterPosi.position.y -AttackOriginY) <= 0.15f)
			{
				myControl.DamagePlayer(string.Empty);
				// Destroy is deferred to the end of the frame, so the damage steps below still
				// run.
				Destroy(gameObject ,0f);
				myControl.Damage  = false;

				/*减血处理*/
				int reducehp = (int)(myEnemyProperty.ATK - myControl.myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.FYL) / 3f);
				reducehp = (int)(reducehp * hurtPercent);
				
				// Critical and hit chances are passed as zero, so those branches need a random
				// draw of exactly 0; the result is nearly always a dodge (chance HB × 0.7) or
				// plain damage.
				ReduceHPStruct andHP = numerationTwicReduceHP(reducehp , 0f , 0f , myControl.myC_property.C_property.GetSecondPropertyValue(SecondPropertyEnum.HB)); 

				myControl.ReduceHP(andHP.reduceHP);
				myControl.myC_hdTextControl.InstanceText(andHP.effectName + (andHP.reduceHP == 0 ? string.Empty:"-" + andHP.reduceHP.ToString()) , andHP.color);
			}
		}
	}

	/*最终减血量计算*/
	ReduceHPStruct numerationTwicReduceHP(int baseReduceHP , float BJ , float MZ , float EnemyHB)
	{
		// Zero or negative damage becomes a random 0 to 4, because the int Random.Range excludes
		// 5.
		if (baseReduceHP <= 0) {
						baseReduceHP = Random.Range (0, 5);
				} 

		ReduceHPStruct allReduceHP = new ReduceHPStruct();

		float randomNumber = Random.Range (0f , 1f);							 /*随机数*/
		if (randomNumber <= BJ * 0.5f) 											 /*判断暴击*/
		{
			allReduceHP.reduceHP = baseReduceHP * 2;
			allReduceHP.effectName = "Critical";
			allReduceHP.color = new Color(1 ,1 , 0);
			return allReduceHP;
		}

		randomNumber = Random.Range (0f , 1f);									
		if (randomNumber <= EnemyHB * 0.7f)										/*判断闪避*/
		{
			allReduceHP.reduceHP = 0;
			allReduceHP.color = Color.white;
			allReduceHP.effectName = "Dodge";
			return allReduceHP;
		}

		randomNumber = Random.Range (0f , 1f);
		if (randomNumber <= MZ) 												/*判断命中*/
		{
			allReduceHP.reduceHP = (int)(baseReduceHP * 1.2f);
			allReduceHP.color = new Color(1f , 0.4f , 0f);
			allReduceHP.effectName = "Hit";
			return allReduceHP;
		}

		// Plain damage leaves effectName null, so the floating text shows only the minus amount.
		allReduceHP.reduceHP = baseReduceHP;									/*最终命中值*/
		allReduceHP.color = Color.red;
		return allReduceHP;
	}
}
