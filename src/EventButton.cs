/*
 * Button handlers that load a scene by name or hide a given GameObject.
 */
using UnityEngine;

public class EventButton : MonoBehaviour
{
    public void OpenScene(string namescene)
    {
        Application.LoadLevel(namescene);
    }
    public void CloseGamobject(GameObject g)
    {
        g.SetActive(false);
    }
}
