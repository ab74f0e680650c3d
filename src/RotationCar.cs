/*
 * Turns m_Rotation about its Y axis every frame the left mouse button is held and dragged
 * sideways. The cursor position from the first held frame is the fixed reference for the whole
 * drag.
 */
using UnityEngine;

public class RotationCar : MonoBehaviour {
	private Vector3 fTouch;
	private Vector3 eTouch;

	private bool m_firstclick;  //判断是否点击的第一帧

	public GameObject m_Rotation;//控制旋转的物体

	[SerializeField]
	private float m_valueadd;//定义一个旋转数

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)){
		}
		if (Input.GetMouseButtonUp (0)) {
			m_firstclick=false;//点击抬起是为false
		}
		if (Input.GetMouseButton (0)) {
			// m_firstclick is cleared on release, so the next press records a new start point.
			if(!m_firstclick){//如果是第一次点击
				fTouch = Input.mousePosition;//就获得当面鼠标的位置
				m_firstclick =true;//把判断是否第一次点击的变成第一次点击
			}
			eTouch=Input.mousePosition;//把begintouch点击后鼠标的位置
			// Nothing turns until the cursor is at least 0.1 pixels from the start point.
			if(Vector3.Distance(fTouch,Input.mousePosition)>=0.1f){//确保鼠标一定要点击然后在移动否则不予相应
				// A cursor left of the start turns one way and right of it turns the other. The
				// step repeats every frame while the cursor stays off the start, not once per
				// drag.
				if(fTouch.x-eTouch.x>0)//判断现在和begintouch的位置来确定旋转的方向
				m_Rotation.transform.Rotate(new Vector3(0f,m_valueadd,0f));//控制物体旋转
				if(fTouch.x-eTouch.x<0)
				m_Rotation.transform.Rotate(new Vector3(0f,-m_valueadd,0f));
			}
		}
	}
}
