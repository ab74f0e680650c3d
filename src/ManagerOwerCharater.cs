/*
 * The character shop's buy and select buttons and the buy label, reached through Instance by
 * each CharaterID when its model is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerOwerCharater : MonoBehaviour {
	public static ManagerOwerCharater Instance;

	public GameObject m_btbuy;
	public GameObject m_btsellect;
	public Text m_txtbuy;

	void Awake () {
		Instance = this;
	}
}
