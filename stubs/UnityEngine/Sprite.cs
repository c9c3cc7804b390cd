// stand-in for the Unity engine (written for this project, not the engine): Sprite, Bounds
namespace UnityEngine
{
    /// <summary>a picture; new Sprite() is a blank 1 x 1 placeholder</summary>
    public class Sprite : Object
    {
        public Bounds bounds { get; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    /// <summary>a box; only its size is kept</summary>
    public struct Bounds
    {
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.size = size;
        }
    }
}
