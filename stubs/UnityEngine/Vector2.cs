// stand-in for the Unity engine (written for this project, not the engine): Vector2
namespace UnityEngine
{
    /// <summary>a 2d vector</summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
    }
}
