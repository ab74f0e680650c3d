/*
 * Holds one table item's margins (left, right, top, bottom) and a Condition chosen in the
 * Inspector for when they apply.
 */
using UnityEngine;

[AddComponentMenu("RPG and MMO UI/Table Extended Item Margin")]
public class UITable_ItemMargin : MonoBehaviour {
	[SerializeField]
	public enum Condition {
		None = 0,
		IfFirst = 1,
		IfLast = 2,
		IgnoreIfFirst = 3,
		IgnoreIfLast = 4
	}

	public Condition contidion;
	public int left;
	public int right;
	public int top;
	public int bottom;
}
