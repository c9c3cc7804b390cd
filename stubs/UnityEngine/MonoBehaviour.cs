// stand-in for the Unity engine (written for this project, not the engine): MonoBehaviour, HideInInspector
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>base of scripts: Awake on add, Start the next frame, coroutines and Invoke</summary>
    public class MonoBehaviour : Component
    {
        /// <summary>runs the routine at once up to its first yield, then frame by frame</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (destroyed || gameObject.activeInHierarchy == false)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            World.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>calls the method (private too) after time simulated seconds</summary>
        public void Invoke(string methodName, float time) => World.Later(this, time, () => World.Call(this, methodName, true));
    }

    /// <summary>hides a field in the inspector (no effect here)</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
