// stand-in for the Unity engine (written for this project, not the engine): Behaviour
namespace UnityEngine
{
    /// <summary>a component with behaviour</summary>
    public class Behaviour : Component
    {
    }
}
