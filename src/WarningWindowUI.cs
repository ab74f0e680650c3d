/*
 * Shows a titled message by moving the window to its parent's origin, and hides it by moving it
 * 10000 units aside.
 */
using UnityEngine;

public class WarningWindowUI : MonoBehaviour {
	public UILabel Title;
	public UILabel Content;
	public void ShowWindow (string title,string content)
	{
		Title.text = title;
		Content.text = content;
		gameObject.transform.localPosition = Vector3.zero;
	}
	public void HideWindow ()
	{
		gameObject.transform.localPosition = new Vector3(10000,0,0);
	}
}
