// Stand-in for the engine's player loop (the engine is not available here). It keeps the live
// objects, sends the engine's messages by name (Awake, OnEnable, Start, FixedUpdate, Update,
// LateUpdate, OnDisable, OnDestroy, OnApplicationPause), runs coroutines, Invoke, physics and level
// loads, and lets a host register scene builders and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double time;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        private static bool loading;
        private static bool inFrame;
        private static bool inEndOfFrame;
        private static int frame;
        private static string pendingLevel;

        /// <summary>
        /// Set by Application.Quit; the host ends after the frame.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        public static void RegisterLevel(string name, Action build)
        {
            levels[name] = build;
        }

        /// <summary>
        /// Destroys every object and starts the clock, input and physics afresh.
        /// </summary>
        public static void Reset()
        {
            Shutdown();
            coroutines.Clear();
            invocations.Clear();
            pendingLevel = null;
            QuitRequested = false;
            frame = 0;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Physics.Reset();
            Random.Reset();
        }

        /// <summary>
        /// What the engine does when the program quits: every object is disabled and destroyed.
        /// </summary>
        public static void Shutdown()
        {
            // No OnApplicationQuit message goes out before these destroys, though Unity sends one
            // to the game objects when the program quits.
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Destroy(go);
                }
            }
        }

        public static void Frame()
        {
            inFrame = true;
            frame++;
            Time.Advance();
            foreach (Behaviour behaviour in Live())
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    IEnumerator routine = Call(behaviour, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        StartCoroutine((MonoBehaviour)behaviour, routine, "Start");
                    }
                }
            }
            // FixedUpdate and the physics step run once per frame here, over the whole frame's
            // delta, and not at all in a frame with zero delta. Unity runs them at its fixed time
            // step instead, zero or more times in a frame.
            if (Time.deltaTime > 0f)
            {
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
            }
            Broadcast("Update");
            foreach (Invocation invocation in invocations.ToArray())
            {
                if (Time.exactTime >= invocation.time)
                {
                    invocations.Remove(invocation);
                    if (invocation.owner)
                    {
                        Call(invocation.owner, invocation.method);
                    }
                }
            }
            Resume(false);
            Broadcast("LateUpdate");
            Resume(true);
            Input.EndFrame();
            inFrame = false;
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                Load(level);
            }
        }

        /// <summary>
        /// The app is suspended: OnApplicationPause(true) goes to every running behaviour.
        /// </summary>
        public static void Suspend()
        {
            foreach (Behaviour behaviour in Live())
            {
                Send(behaviour, "OnApplicationPause", true, true);
            }
        }

        internal static void LoadLevel(string name)
        {
            if (inFrame)
            {
                pendingLevel = name;
            }
            else
            {
                Load(name);
            }
        }

        private static void Load(string name)
        {
            Action build;
            if (!levels.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                {
                    Destroy(go);
                }
            }
            int first = objects.Count;
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            // No OnLevelWasLoaded message follows this wake-up, though Unity sends one to the
            // objects after it loads a level.
            Wake(objects.GetRange(first, objects.Count - first));
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static void Wake(List<GameObject> created)
        {
            foreach (GameObject go in created)
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (go.activeInHierarchy)
                    {
                        Activate(component);
                    }
                }
            }
        }

        /// <summary>
        /// Awake once, then OnEnable if enabled; nothing while a scene is being built.
        /// </summary>
        internal static void Activate(Component component)
        {
            if (loading || component.destroyed)
            {
                return;
            }
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake");
            }
            Behaviour behaviour = component as Behaviour;
            if (behaviour != null && behaviour.enabled && !behaviour.live && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.live = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Disable(Behaviour behaviour)
        {
            if (behaviour.live)
            {
                behaviour.live = false;
                Call(behaviour, "OnDisable");
            }
        }

        /// <summary>
        /// Applies a change of active flags or parents and tells each object whose state changed.
        /// </summary>
        internal static void ChangeActivation(GameObject root, Action change)
        {
            List<GameObject> tree = root.Hierarchy();
            var before = new bool[tree.Count];
            for (int i = 0; i < tree.Count; i++)
            {
                before[i] = tree[i].activeInHierarchy;
            }
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                if (tree[i].activeInHierarchy == before[i])
                {
                    continue;
                }
                foreach (Component component in tree[i].components.ToArray())
                {
                    if (before[i])
                    {
                        Deactivate(component);
                    }
                    else if (tree[i].activeInHierarchy)
                    {
                        Activate(component);
                    }
                }
            }
        }

        private static void Deactivate(Component component)
        {
            if (component is Behaviour)
            {
                Disable((Behaviour)component);
            }
            if (component is MonoBehaviour)
            {
                StopCoroutines((MonoBehaviour)component, null);
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            List<GameObject> tree = go.Hierarchy();
            foreach (GameObject g in tree)
            {
                foreach (Component component in g.components.ToArray())
                {
                    Deactivate(component);
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component component in g.components.ToArray())
                {
                    Destroy(component);
                }
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.Attach(null);
        }

        internal static void Destroy(Component component)
        {
            if (component.destroyed)
            {
                return;
            }
            Deactivate(component);
            if (component.awoken)
            {
                Call(component, "OnDestroy");
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// The components of a type, in the order their objects were made.
        /// </summary>
        internal static List<Component> Components(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            foreach (GameObject go in objects)
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (type.IsInstanceOfType(component))
                        {
                            found.Add(component);
                        }
                    }
                }
            }
            return found;
        }

        internal static Object[] ToArray(List<Component> found, Type type)
        {
            var array = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = found[i];
            }
            return array;
        }

        private static List<Behaviour> Live()
        {
            var live = new List<Behaviour>();
            foreach (Component component in Components(typeof(Behaviour), false))
            {
                if (((Behaviour)component).live)
                {
                    live.Add((Behaviour)component);
                }
            }
            return live;
        }

        private static void Broadcast(string message)
        {
            foreach (Behaviour behaviour in Live())
            {
                if (behaviour.live && behaviour.started)
                {
                    Call(behaviour, message);
                }
            }
        }

        internal static bool SendMessage(GameObject go, string message, object value, bool hasValue)
        {
            bool received = false;
            if (!go.activeInHierarchy)
            {
                return false;
            }
            foreach (Component component in go.components.ToArray())
            {
                if (component is Behaviour && !component.destroyed)
                {
                    received |= Send(component, message, value, hasValue);
                }
            }
            return received;
        }

        internal static object Call(Component target, string message)
        {
            MethodInfo method = Find(target.GetType(), message, null, false);
            return method == null ? null : Invoke(target, method, null);
        }

        private static bool Send(Component target, string message, object value, bool hasValue)
        {
            MethodInfo method = Find(target.GetType(), message, value, hasValue);
            if (method != null)
            {
                Invoke(target, method, value);
            }
            return method != null;
        }

        private static object Invoke(Component target, MethodInfo method, object value)
        {
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// The method of that name, private or inherited, that takes the value, or else none.
        /// </summary>
        private static MethodInfo Find(Type type, string message, object value, bool hasValue)
        {
            MethodInfo[] found;
            if (!methods.TryGetValue((type, message), out found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != typeof(Component); t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (method.Name == message && method.GetParameters().Length <= 1)
                        {
                            list.Add(method);
                        }
                    }
                }
                found = list.ToArray();
                methods[(type, message)] = found;
            }
            MethodInfo none = null;
            foreach (MethodInfo method in found)
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 0)
                {
                    none = none ?? method;
                }
                else if (hasValue && (value == null ? !parameters[0].ParameterType.IsValueType : parameters[0].ParameterType.IsInstanceOfType(value)))
                {
                    return method;
                }
            }
            return none;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.exactTime + delay });
        }

        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine, name);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            while (!coroutine.done)
            {
                bool more;
                try
                {
                    more = coroutine.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    more = false;
                }
                if (coroutine.done)
                {
                    return;
                }
                if (!more)
                {
                    Finish(coroutine);
                    return;
                }
                object wait = coroutine.routine.Current;
                coroutine.wait = wait;
                Coroutine inner = wait as Coroutine;
                if (inner != null)
                {
                    if (inner.stopped)
                    {
                        Stop(coroutine);
                    }
                    else if (!inner.done)
                    {
                        inner.waiter = coroutine;
                        return;
                    }
                    continue;
                }
                coroutine.readyFrame = wait is WaitForEndOfFrame && !inEndOfFrame ? frame : frame + 1;
                if (wait is WaitForSeconds)
                {
                    coroutine.until = Time.exactTime + ((WaitForSeconds)wait).seconds;
                }
                return;
            }
        }

        private static void Finish(Coroutine coroutine)
        {
            coroutine.done = true;
            coroutines.Remove(coroutine);
            if (coroutine.waiter != null)
            {
                Step(coroutine.waiter);
            }
        }

        /// <summary>
        /// A coroutine that waits on a stopped one can never go on, so it stops too.
        /// </summary>
        private static void Stop(Coroutine coroutine)
        {
            coroutine.done = true;
            coroutine.stopped = true;
            coroutines.Remove(coroutine);
            if (coroutine.waiter != null && !coroutine.waiter.done)
            {
                Stop(coroutine.waiter);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner == owner && !coroutine.done && (name == null || coroutine.name == name))
                {
                    Stop(coroutine);
                }
            }
        }

        private static void Resume(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.done || coroutine.wait is Coroutine || (coroutine.wait is WaitForEndOfFrame) != endOfFrame || coroutine.readyFrame > frame)
                {
                    continue;
                }
                if (!(coroutine.wait is WaitForSeconds) || Time.exactTime >= coroutine.until)
                {
                    Step(coroutine);
                }
            }
            inEndOfFrame = false;
        }
    }
}
