/*
 * Asynchronously loads the scene named in LoadingStr.LoadingName, which LoadScreen sets before
 * this scene opens.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	private AsyncOperation async;

	void Start() {
		StartCoroutine(loadScreen());
	}
	
	IEnumerator loadScreen() {
		async = Application.LoadLevelAsync(LoadingStr.LoadingName);
		yield return async;
	}
}
