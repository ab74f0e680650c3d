/*
 * Saves the target scene name in LoadingStr, then opens the Loading scene.
 */
using UnityEngine;

public class LoadScreen : MonoBehaviour {
	public string ScreenName;
	public void LoadGameScreen() {
		LoadingStr.LoadingName = ScreenName;
		Application.LoadLevel ("Loading");
	}
}
