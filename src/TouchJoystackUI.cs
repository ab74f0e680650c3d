/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class TouchJoystackUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}
}
