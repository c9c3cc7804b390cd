// stand-in for the Unity engine (written for this project, not the engine): GameObject
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>an object in the world: a transform and components</summary>
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        /// <summary>its transform</summary>
        public Transform transform { get; }

        /// <summary>its own active flag</summary>
        public bool activeSelf { get; internal set; } = true;

        /// <summary>active itself and all its parents</summary>
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            World.objects.Add(this);
        }

        /// <summary>activates or deactivates it (inactive ones lose their coroutines)</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            World.Prune();
        }

        /// <summary>adds a component and runs its Awake</summary>
        public T AddComponent<T>() where T : Component
        {
            var part = Attach(Activator.CreateInstance<T>());
            if (part is MonoBehaviour b)
            {
                World.Added(b);
            }
            return part;
        }

        /// <summary>first component assignable to T, or null</summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>calls the method (private too) on each behaviour of the object</summary>
        public void SendMessage(string methodName)
        {
            var received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                received = World.Call(b, methodName) || received;
            }
            if (received == false)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal T Attach<T>(T part) where T : Component
        {
            part.gameObject = this;
            part.name = name;
            components.Add(part);
            return part;
        }

        // marks it, its components and its children destroyed
        internal void Kill()
        {
            destroyed = true;
            components.ForEach(part => part.destroyed = true);
            transform.children.ForEach(child => child.gameObject.Kill());
            World.objects.Remove(this);
        }
    }
}
