// stand-in for the Unity engine (written for this project, not the engine): UI.Text
namespace UnityEngine.UI
{
    /// <summary>a text on the screen</summary>
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
    }
}
