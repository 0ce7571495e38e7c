// Stand-in for the engine's UnityEngine.Object (the engine is not available here): names, the
// engine's null test for destroyed objects, Instantiate, DestroyImmediate and the object searches.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// False for null and for destroyed objects, as the engine's scripts expect.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!a && !b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            // This compares references only, so a destroyed object does not Equals null here;
            // Unity's Equals uses the same test as ==, which counts a destroyed object as equal to
            // null.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = GameObjectOf(original);
            return Instantiate(original, source.transform.position, source.transform.rotation);
        }

        /// <summary>
        /// Clones the whole hierarchy; references inside it point at the copies. The clone is
        /// active and awake.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = GameObjectOf(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var created = new List<GameObject>();
            GameObject copy = Clone(source, null, map, created);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The clone is always made active here; Unity gives the clone the original's active
            // state, so an inactive original gives an inactive clone.
            copy.active = true;
            Engine.Wake(created);
            return map[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> created)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.hideFlags = source.hideFlags;
            go.activeSelf = source.activeSelf;
            go.transform.Attach(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            created.Add(go);
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    map[component] = go.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, go.transform, map, created);
            }
            return go;
        }

        /// <summary>
        /// Copies what a scene serializes: public and [SerializeField] fields, but no events.
        /// </summary>
        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour)
            {
                ((Behaviour)target).enabled = ((Behaviour)source).enabled;
            }
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField))) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    object value = field.GetValue(source);
                    if (value is Object && map.TryGetValue((Object)value, out Object copy))
                    {
                        value = copy;
                    }
                    else if (value is Object[])
                    {
                        var array = (Object[])((Object[])value).Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array[i] != null && map.TryGetValue(array[i], out copy))
                            {
                                array[i] = copy;
                            }
                        }
                        value = array;
                    }
                    field.SetValue(target, value);
                }
            }
        }

        public static void DestroyImmediate(Object o)
        {
            if (o is GameObject)
            {
                Engine.Destroy((GameObject)o);
            }
            else if (o is Component)
            {
                Engine.Destroy((Component)o);
            }
            else if (o)
            {
                o.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObjectOf(o).keepOnLoad = true;
        }

        private static GameObject GameObjectOf(Object o)
        {
            return o as GameObject ?? ((Component)o).gameObject;
        }

        /// <summary>
        /// The first component of the type on an active object, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            List<Component> found = Engine.Components(type, false);
            return found.Count > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.ToArray(Engine.Components(type, false), type);
        }
    }
}
