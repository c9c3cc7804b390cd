// stand-in for the Unity engine (written for this project, not the engine): Transform
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>position, scale and parent of a game object (rotation is only stored)</summary>
    public class Transform : Component
    {
        /// <summary>position relative to the parent</summary>
        public Vector3 localPosition;

        /// <summary>scale relative to the parent</summary>
        public Vector3 localScale = Vector3.one;

        /// <summary>rotation (stored only)</summary>
        public Quaternion rotation = Quaternion.identity;

        internal List<Transform> children = new List<Transform>();

        Transform mParent;

        /// <summary>the parent, null at the root</summary>
        public Transform parent
        {
            get => mParent;
        }

        /// <summary>scale in the world</summary>
        public Vector3 lossyScale => mParent is null ? localScale : Mul(mParent.lossyScale, localScale);

        /// <summary>position in the world: parent's position + parent's lossyScale * localPosition</summary>
        public Vector3 position
        {
            get => mParent is null ? localPosition : mParent.position + Mul(mParent.lossyScale, localPosition);
            set => localPosition = mParent is null ? value : Div(value - mParent.position, mParent.lossyScale);
        }

        /// <summary>sets the parent, keeping the world position or else the local one</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            mParent?.children.Remove(this);
            mParent = parent;
            mParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        // a 0 scale divides to 0
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }
}
