/*
 * On Start, gives objectTran a random local rotation on the chosen axes and a random scale on each
 * axis within the min and max fields.
 */
using UnityEngine;

public class RandomInitRotation : MonoBehaviour {
	public Transform objectTran;

	public bool RotaX=false;
	public bool RotaY=false;
	public bool RotaZ=false;

	public float ScaleXMin;
	public float ScaleXMax;

	public float ScaleYMin;
	public float ScaleYMax;

	public float ScaleZMin;
	public float ScaleZMax;
	

	void Start () {
		Vector3 objTr =Vector3.zero;
		if(RotaX)
		{
			// Integer Random.Range excludes its maximum, so angles are whole degrees from 0 to
			// 359; axes that are not chosen are set to 0.
			objTr.x = Random.Range(0,360);
		}
		if(RotaY)
		{
			objTr.y = Random.Range(0,360);
		}
		if(RotaZ)
		{
			objTr.z = Random.Range(0,360);
		}
		objectTran.localEulerAngles = objTr;

		objectTran.localScale = new Vector3(Random.Range(ScaleXMin,ScaleXMax),Random.Range(ScaleYMin,ScaleYMax),Random.Range(ScaleZMin,ScaleZMax));
	}
	
	// Update is called once per frame
	void Update () {

	}
}
