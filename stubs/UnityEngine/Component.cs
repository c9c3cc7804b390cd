// stand-in for the Unity engine (written for this project, not the engine): Component
namespace UnityEngine
{
    /// <summary>a part of a game object</summary>
    public class Component : Object
    {
        /// <summary>the game object it is on</summary>
        public GameObject gameObject { get; internal set; }

        /// <summary>the game object's transform</summary>
        public Transform transform => gameObject.transform;

        /// <summary>first component of the game object assignable to T</summary>
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }
}
