// stand-in for the Unity engine (written for this project, not the engine): Object
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>base of all engine objects; a destroyed one equals null</summary>
    public class Object
    {
        /// <summary>name of the object</summary>
        public string name;

        /// <summary>set once destroyed</summary>
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (a is null)
            {
                return b is null || b.destroyed;
            }
            return b is null ? a.destroyed : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => (a == b) == false;

        public override bool Equals(object other) => other == null ? destroyed : ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>copies a game object (or a component's game object) with its children</summary>
        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, Quaternion.identity);

        /// <summary>copies it and puts the copy at a world position and rotation</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position, rotation);

        /// <summary>destroys it now (a game object with its components and children)</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                go.Kill();
            }
            else
            {
                obj.destroyed = true;
                (obj as Component)?.gameObject.components.Remove((Component)obj);
            }
            World.Prune();
        }

        /// <summary>destroys it after t simulated seconds</summary>
        public static void Destroy(Object obj, float t) => World.Later(null, t, () => Destroy(obj));

        static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            var root = original is Component part ? part.gameObject : original as GameObject;
            if (root == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>();
            var copy = Copy(root, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = root.name + "(Clone)";
            copy.transform.SetParent(root.transform.parent, false);
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            // awake once the whole copy is wired
            foreach (var pair in map)
            {
                if (pair.Value is MonoBehaviour b)
                {
                    World.Added(b);
                }
            }
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            foreach (var part in source.components)
            {
                map[part] = part is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(part.GetType(), true));
            }
            foreach (var child in source.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var value = field.GetValue(from);
                if (value is Array array)
                {
                    var items = (Array)array.Clone();
                    for (int i = 0; i < items.Length; i++)
                    {
                        items.SetValue(Remap(items.GetValue(i), map), i);
                    }
                    value = items;
                }
                else if ((value is IEnumerable && value is string == false) || value is Delegate)
                {
                    // other collections and events keep the fresh instance's values
                    continue;
                }
                field.SetValue(to, Remap(value, map));
            }
        }

        // a reference into the copied hierarchy points at the copy's own part
        static object Remap(object value, Dictionary<Object, Object> map) => value is Object o && map.TryGetValue(o, out var copy) ? copy : value;
    }
}
