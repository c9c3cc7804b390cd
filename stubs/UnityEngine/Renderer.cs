// stand-in for the Unity engine (written for this project, not the engine): Renderer
namespace UnityEngine
{
    /// <summary>draws something (nothing is drawn here)</summary>
    public class Renderer : Component
    {
        public int sortingOrder;
    }
}
