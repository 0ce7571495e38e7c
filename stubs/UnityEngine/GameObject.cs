// Stand-in for the engine's GameObject (the engine is not available here): components, tag,
// layer, activation and messages by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSave = 4,
        NotEditable = 8,
        HideAndDontSave = HideInHierarchy | DontSave | NotEditable
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        internal bool activeSelf = true;

        internal bool keepOnLoad;

        /// <summary>
        /// Any string can be stored here, whereas Unity throws when a tag is set that the project
        /// does not define.
        /// </summary>
        public string tag = "Untagged";

        /// <summary>
        /// Any int is accepted, while Unity only lets an object be in layers 0 to 31.
        /// </summary>
        public int layer;

        public HideFlags hideFlags;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.Register(this);
        }

        public Transform transform { get; private set; }

        /// <summary>
        /// This object's own flag; its children keep theirs.
        /// </summary>
        public bool active
        {
            get { return activeSelf; }
            set { Engine.ChangeActivation(this, () => activeSelf = value); }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GUIText guiText
        {
            get { return GetComponent<GUIText>(); }
        }

        public void SetActiveRecursively(bool state)
        {
            Engine.ChangeActivation(this, () =>
            {
                foreach (GameObject go in Hierarchy())
                {
                    go.activeSelf = state;
                }
            });
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// This object and all below it, parents first.
        /// </summary>
        internal List<GameObject> Hierarchy()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].transform.children)
                {
                    list.Add(child.gameObject);
                }
            }
            return list;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy)
            {
                Engine.Activate(component);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (!component.destroyed && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// The components of the type on this object and the active ones below it.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject go in Hierarchy())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is T && !component.destroyed)
                        {
                            found.Add((T)component);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            Require(Engine.SendMessage(this, methodName, null, false), methodName, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Require(Engine.SendMessage(this, methodName, null, false), methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Require(Engine.SendMessage(this, methodName, value, true), methodName, options);
        }

        /// <summary>
        /// Sends to this object and then to each of its parents.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                received |= Engine.SendMessage(t.gameObject, methodName, value, true);
            }
            Require(received, methodName, options);
        }

        private static void Require(bool received, string methodName, SendMessageOptions options)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
