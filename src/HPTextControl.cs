/*
 * Gives each enemy a floating health bar, unless its EnemyProperty marks it as a boss, and spawns
 * value text objects. For bosses no bar is created, and the bar calls do nothing.
 */
using UnityEngine;

public class HPTextControl : MonoBehaviour {

	public GameObject HDBarGa;
	public GameObject HDTextGa;
	public Transform CreatePosi;
	private HPBarUI barScript;
	[HideInInspector]
	public Color nameColor = Color.white;
	private bool isboss;
	
	void Start () {
		// The boss flag, the enemy's name and its level are all read from the parent object.
		isboss = transform.parent.GetComponent<EnemyProperty>().IsBoss;
		if (!isboss) {
			GameObject ga = Instantiate(HDBarGa, Vector3.zero, Quaternion.identity) as GameObject;
			barScript = ga.GetComponent<HPBarUI>();
			ga.transform.parent = CreatePosi;
			ga.name = "Bar";
			ga.transform.localPosition = Vector3.zero;
			barScript.LaName.color = nameColor;
			barScript.InitBarName(transform.parent.name, transform.parent.GetComponent<EnemyProperty>().Level);
		}
	}
	
	void Update () {
		if (!isboss) {
			barScript.UpdateRota(transform.parent.transform.localRotation.y);
		}
	}
	
	public void UpdateBar(int atValue, int maxValue) {
		if (!isboss) {
			barScript.UpdateBar(atValue, maxValue);
		}
	}
	
	public void InstanceText(string hdValue, Color color) {
		GameObject ga = Instantiate(HDTextGa, Vector3.zero, Quaternion.identity) as GameObject;
		ga.transform.parent = CreatePosi;
		ga.transform.localPosition = Vector3.zero;
		// Detaching after placing the text at CreatePosi leaves it at that spot instead of
		// following the enemy.
		ga.transform.parent = null;
		ga.name = "HDText";
		ga.GetComponent<HPTextUI>().InitHDText(hdValue, color);
	}
}
