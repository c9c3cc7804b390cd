// stand-in for the Unity engine (written for this project, not the engine): TextMesh
namespace UnityEngine
{
    /// <summary>a text in the world</summary>
    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }
}
