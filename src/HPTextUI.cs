/*
 * Sets the text and colour of one spawned value label.
 */
using UnityEngine;

public class HPTextUI : MonoBehaviour {

	public UILabel label;

	public void InitHDText(string textStr, Color color) {
		label.text = textStr;
		label.color = color;
	}
}
