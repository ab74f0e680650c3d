/*
 * Holds an Inspector-assigned Mesh reference; it has no behaviour of its own.
 */
using UnityEngine;

public class MeshPrefab : MonoBehaviour {

	public Mesh mesh;
}
