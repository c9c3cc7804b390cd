// stand-in for the Unity engine (written for this project, not the engine): World, the non-engine driver that runs frames
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>runs frames of the one global world: Starts, then Invokes, then coroutines</summary>
    public static class World
    {
        internal const float FrameTime = 0.02f;
        internal const float Epsilon = 0.0001f;
        internal static int frame;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<MonoBehaviour> starts = new List<MonoBehaviour>();
        static List<(int frame, float time, MonoBehaviour owner, Action act)> timers = new List<(int, float, MonoBehaviour, Action)>();

        /// <summary>runs one frame of 0.02 simulated seconds</summary>
        public static void Step()
        {
            frame++;
            Time.time = frame * FrameTime;
            foreach (var b in starts.ToArray())
            {
                if (b.destroyed || b.gameObject.activeInHierarchy)
                {
                    starts.Remove(b);
                    if (b.destroyed == false)
                    {
                        Call(b, "Start");
                    }
                }
            }
            foreach (var timer in timers.Where(t => t.frame <= frame && t.time <= Time.time + Epsilon).OrderBy(t => t.time).ToList())
            {
                timers.Remove(timer);
                if (timer.owner is null || timer.owner.destroyed == false)
                {
                    timer.act();
                }
            }
            Prune();
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutine.Due)
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>runs frames for that many simulated seconds</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameTime - 0.001f); i > 0; i--)
            {
                Step();
            }
        }

        /// <summary>runs frames until done is true (checked before each frame); false if maxSeconds passed first</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            var end = Time.time + maxSeconds;
            while (done() == false)
            {
                if (Time.time >= end - Epsilon)
                {
                    return false;
                }
                Step();
            }
            return true;
        }

        /// <summary>destroys everything, clears pending work, time back to 0</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                go.Kill();
            }
            objects.Clear();
            coroutines.Clear();
            starts.Clear();
            timers.Clear();
            frame = 0;
            Time.time = 0;
            SceneManager.LoadedScene = null;
        }

        // a new behaviour: Awake now, Start in a later frame
        internal static void Added(MonoBehaviour b)
        {
            starts.Add(b);
            Call(b, "Awake");
        }

        internal static void Later(MonoBehaviour owner, float seconds, Action act) => timers.Add((frame + 1, Time.time + seconds, owner, act));

        // stops the coroutines of destroyed or inactive objects
        internal static void Prune()
        {
            foreach (var coroutine in coroutines)
            {
                if (coroutine.owner.destroyed || coroutine.owner.gameObject.activeInHierarchy == false)
                {
                    coroutine.done = true;
                }
            }
        }

        // calls a method without parameters by name (private too); false when there is none
        internal static bool Call(object target, string name, bool required = false)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var method = type.GetMethod(name, flags, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return true;
                }
            }
            if (required)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
            }
            return false;
        }
    }
}
