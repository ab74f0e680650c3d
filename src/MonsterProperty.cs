/*
 * Carries one monster type's spawn data as read from the stage XML: prefab, scale, level, name,
 * per-segment spawn counts, and the stat multipliers passed to EnemyProperty.InitProperty.
 */
using UnityEngine;

public struct MonsterProperty {
	public GameObject Model;					/*Monster模型*/
	public Vector3 ModelScale;					/*模型缩放*/
	public int Level;							/*Monster等级*/
	public string Name;							/*Monster名字*/
	/// <summary>
	/// One count per stage segment, indexed by segment number minus one.
	/// </summary>
	public int[] CreateSize;					/*生成量*/
	public float HPMultiply;					/*生命值倍数*/
	public float ATKMultiply;					/*攻击力倍数*/
	public float DEFMultiply;					/*防御力倍数*/

	/*怪物结构体初始化*/
	public MonsterProperty(GameObject ga , Vector3 scale , int level , string name , Color nameColor , int[] createSize
	                       , float hpMult , float atkMult , float defmult)
	{
		Model = ga;
		ModelScale = scale;
		Level = level;
		Name = name;
		CreateSize = createSize;
		HPMultiply = hpMult;
		ATKMultiply = atkMult;
		DEFMultiply = defmult;
	}
}
