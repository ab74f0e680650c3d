/*
 * Deactivates its object once it has been enabled longer than delayedTime seconds; OnEnable
 * restarts the count on each reactivation.
 */
using UnityEngine;

public class DelayedDisable : MonoBehaviour {

	public float delayed =0;
	public float delayedTime = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable ()
	{
		delayed =0;
	}
	
	// Update is called once per frame
	void Update () {
		if(delayed > delayedTime)
		{
			gameObject.SetActive(false);
		}else{
			delayed += Time.deltaTime;
		}
	}
}
