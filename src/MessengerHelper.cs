/*
 * Keeps its object across scene loads and calls Messenger.Cleanup whenever this component is
 * disabled.
 */
using UnityEngine;

/// <summary>
/// Helper class that implements the lifetime of the Messenger
/// </summary>
public sealed class MessengerHelper : MonoBehaviour {
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void OnDisable()
	{
		Messenger.Cleanup();
	}
}
