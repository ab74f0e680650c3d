/*
 * Places an effect at an offset and rotation relative to a target, then detaches it so it stays
 * where it was put in world space.
 */
using UnityEngine;

public class EnemyParticleInit : MonoBehaviour {
	public Vector3 OffsetPist;						/*偏移量*/
	public Vector3 Rotation;						/*旋转方向量*/

	/*初始化父目标坐标*/
	public void InitParticlePosi(Transform Tposi)
	{
		transform.parent = Tposi;
		transform.localPosition = OffsetPist;
		transform.localEulerAngles = Rotation;
		transform.localScale = Vector3.one;
		transform.parent = null;
	}
}
