/*
 * Appends every message broadcast as AddInfo to the text list.
 */
using UnityEngine;

public class InfoControl : MonoBehaviour {

	public UITextList textL;
	private float disableTime;
	
	void Start () {
		Messenger.AddListener<string>("AddInfo", AddInfo);
	}
	
	public void AddInfo(string str) {
		textL.Add(str);
		Debug.Log("ADD");
	}
}
