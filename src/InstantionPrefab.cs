/*
 * Spawns one scene-surviving copy of prefabs unless an object with its name already exists;
 * removing Unity's (Clone) suffix keeps that check matching on later loads.
 */
using UnityEngine;

public class InstantionPrefab : MonoBehaviour {
	public GameObject prefabs;
	
	private GameObject myInstacePrefabs;
	
	void Awake () {
		if(GameObject.Find(prefabs.name) == null)
		{
			myInstacePrefabs = Instantiate(prefabs, transform.position, Quaternion.identity) as GameObject;
			DontDestroyOnLoad(myInstacePrefabs);
			myInstacePrefabs.name = prefabs.name;
		}
	}
}
