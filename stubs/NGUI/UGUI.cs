/*
 * Stand-in for Unity's own UI module (uGUI): the toggle and text the character shop uses. Not the module.
 */
namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
