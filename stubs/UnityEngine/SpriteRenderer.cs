// stand-in for the Unity engine (written for this project, not the engine): SpriteRenderer
namespace UnityEngine
{
    /// <summary>draws a sprite in a colour</summary>
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
