/*
 * Smoothly follows the character's X, clamped between the first limit marker and the last enabled
 * IsLimitMove entry. Start collects CameraLimitMove1, 2, … until one name is missing. Update feeds
 * the chosen maximum, shifted 1.75 right, to myControl.MoveRightDown.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraControl : MonoBehaviour {
	
	public Transform CharacterCamera;
	[HideInInspector]
	public List<Vector3> LimitPosi;
	public bool[] IsLimitMove;
	Transform AtCharacterPosi;
	[HideInInspector]
	public Vector3 CameraMinX;
	[HideInInspector]
	public Vector3 CameraMaxX;
	int CameraPosiSize;

	public float SmootSpeedX=2.0f;
	private float smoothXvelocity=0f;
	public CharacterControl myControl;

	void Start () {
		AtCharacterPosi = GameObject.Find("CharacterControl").GetComponent<CharacterControl>().AtCharacterPrefab.transform;
		//得到所有移动限定组件；
		int limitIndex = 1;
		GameObject tempPosiObj = GameObject.Find("CameraLimitMove" + limitIndex);
		while(tempPosiObj != null) {			
			LimitPosi.Add(tempPosiObj.transform.position);
			limitIndex++;
			tempPosiObj = GameObject.Find("CameraLimitMove" + limitIndex);
		}

		CameraPosiSize = GameObject.Find("_InitCharacter").GetComponent<ScreenDataControl>().CameraPosiSize;
		
		// Update reads LimitPosi at every index here, so at least CameraPosiSize markers must
		// exist, and at least two for these assignments.
		IsLimitMove = new bool[CameraPosiSize];
		IsLimitMove[0] = true;
		IsLimitMove[1] = true;

		CameraMinX = LimitPosi[0];//摄像机最小X的值为第一个空物的位置
	}
	

	void Update () {

		// A later enabled entry overrides an earlier one.
		for (int i = 0; i < IsLimitMove.Length; i++) {
			if(IsLimitMove[i]){
				CameraMaxX = LimitPosi[i];
				myControl.MoveRightDown = new Vector3(CameraMaxX.x+1.75f,CameraMaxX.y,CameraMaxX.z);
			}		
		}
	
		float XTemp = Mathf.SmoothDamp(transform.position.x,AtCharacterPosi.position.x,ref smoothXvelocity,0.1f*SmootSpeedX);

		if(XTemp <= CameraMinX.x){
			XTemp = CameraMinX.x;
		}else if(XTemp >= CameraMaxX.x){
			XTemp = CameraMaxX.x;
		}
		// Y and Z stay fixed at 0 and -2.
		transform.position = new Vector3(XTemp,0,-2f);
	}
}
