// Stand-in for the Unity engine's core (UnityEngine): objects, components, their lifecycle, time and
// scenes. It is not Unity: a plain replacement, with only what the game's scripts call and what the
// host in example/ needs, so that the scripts run outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>Copies the whole hierarchy under parent; references inside it point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        /// <summary>
        /// Takes only a GameObject, as Destroy does: a component throws InvalidCastException here,
        /// whereas Unity keeps the component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>Components on objects active in hierarchy, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.components.Where(c => c is T && c.gameObject.activeInHierarchy).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, destroyed;

        public Transform transform { get; }

        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity. Turning an object on only runs
        /// Awake for scripts that have not had it yet.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
                Engine.WakeAll();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                AddComponent(required.type);
            return Attach((Component)Activator.CreateInstance(type));
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            Engine.WakeAll();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>The first component whose type has exactly this name.</summary>
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        /// <summary>The first object of that name that is active in hierarchy.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>Calls the method of that name, private or public, on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // Only methods with exactly one parameter are found, and a message that nobody
            // receives passes silently. Unity also calls a parameterless method of that name and,
            // by default, logs an error when there is no receiver.
            foreach (var script in GetComponents<MonoBehaviour>())
                Engine.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public Component GetComponent(string type) => gameObject.GetComponent(type);
    }

    /// <summary>Positions are world positions: a new parent moves nothing.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);

        public void SetAsLastSibling() => SetParent(parent);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            // Turning a script on or off calls no OnEnable or OnDisable in this stub, unlike
            // Unity.
            set
            {
                bool was = on;
                on = value;
                if (value && !was)
                    Enabled();
            }
        }

        internal virtual void Enabled() { }
    }

    /// <summary>Awake, Start, Update, FixedUpdate and OnDestroy are called by name, as Unity does.</summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>Invoke and InvokeRepeating count scaled time.</summary>
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer(this, methodName, Engine.clock + time, repeatRate));

        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == this);

        /// <summary>Runs to the first yield at once; WaitForSeconds counts scaled time.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }

        /// <summary>Simulated: the sum of the host's unscaled frame times.</summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    /// <summary>The host's side of the stand-in: the scene builder, the frame step and a full reset.</summary>
    public static class Engine
    {
        internal record Timer(MonoBehaviour owner, string method, double due, float rate);
        internal record Routine(MonoBehaviour owner, IEnumerator body, double due, int frame);

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Makes a scene's objects; their Awake runs once all are made.</summary>
        public static Action<string> sceneBuilder;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string pendingScene, sceneName = "";
        internal static double clock;
        static double fixedTime;
        static int frame, building;

        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            doomed.Clear();
            timers.Clear();
            routines.Clear();
            pendingScene = null;
            sceneName = "";
            clock = fixedTime = 0;
            frame = building = 0;
            Time.timeScale = 1;
            Time.deltaTime = Time.realtimeSinceStartup = 0;
            AudioListener.volume = 1;
            Advertisement.result = ShowResult.Finished;
        }

        /// <summary>One frame of that many unscaled seconds. A scene asked for between frames loads first.</summary>
        public static void Frame(float seconds)
        {
            EndOfFrame();
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.realtimeSinceStartup += seconds;
            clock += Time.deltaTime;
            foreach (var script in Running().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            for (fixedTime += Time.deltaTime; fixedTime >= 0.02; fixedTime -= 0.02)
                foreach (var script in Running().Where(s => s.started))
                    Call(script, "FixedUpdate");
            foreach (var script in Running().Where(s => s.started))
                Call(script, "Update");
            Timer timer;
            while ((timer = timers.Where(t => t.due <= clock).MinBy(t => t.due)) != null)
            {
                timers.Remove(timer);
                if (timer.rate >= 0)
                    timers.Add(timer with { due = timer.due + timer.rate });
                Call(timer.owner, timer.method);
            }
            foreach (var routine in routines.Where(r => r.frame < frame && r.due <= clock).ToArray())
            {
                routines.Remove(routine);
                Resume(routine.owner, routine.body);
            }
            EndOfFrame();
        }

        static IEnumerable<MonoBehaviour> Running() =>
            components.OfType<MonoBehaviour>().ToArray().Where(s => s.enabled && s.gameObject.activeInHierarchy);

        static void EndOfFrame()
        {
            foreach (var go in doomed.ToArray())
                Remove(go);
            doomed.Clear();
            if (pendingScene == null)
                return;
            sceneName = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                Remove(go);
            building++;
            sceneBuilder(sceneName);
            building--;
            WakeAll();
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed)
                return;
            go.destroyed = true;
            foreach (var script in go.GetComponents<MonoBehaviour>())
                Call(script, "OnDestroy");
            foreach (var child in go.transform.children.ToArray())
                Remove(child.gameObject);
            go.transform.SetParent(null);
            objects.Remove(go);
            components.RemoveAll(c => c.gameObject == go);
            timers.RemoveAll(t => t.owner.gameObject == go);
            routines.RemoveAll(r => r.owner.gameObject == go);
        }

        /// <summary>Awake, once, for every script now on an object active in hierarchy, in creation order.</summary>
        internal static void WakeAll()
        {
            if (building > 0)
                return;
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                if (!script.awoken && script.gameObject.activeInHierarchy)
                {
                    script.awoken = true;
                    Call(script, "Awake");
                }
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
                routines.Add(new Routine(owner, body, clock + ((body.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }

        /// <summary>Calls a method by name, private or public; an exception is logged, as Unity does.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var found = type.GetMethods(Members).FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (found == null)
                    continue;
                try
                {
                    found.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
                return;
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building++;
            var copy = CopyTree(original, parent, copies);
            copy.name = original.name + "(Clone)";
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
                CopyFields(pair.Key, pair.Value, copies);
            building--;
            WakeAll();
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            var go = new GameObject(original.name) { active = original.active };
            go.transform.position = original.transform.position;
            go.transform.localScale = original.transform.localScale;
            go.transform.eulerAngles = original.transform.eulerAngles;
            go.transform.SetParent(parent);
            copies[original] = go;
            copies[original.transform] = go.transform;
            foreach (var component in original.components)
                copies[component] = go.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, go.transform, copies);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> copies)
        {
            // Copies every field not marked NonSerialized, private ones included. Unity's
            // Instantiate copies only serialized fields and leaves private fields without
            // SerializeField at their defaults.
            for (var type = from.GetType(); type != null && type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(Members).Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false)))
                    field.SetValue(to, CopyValue(field.GetValue(from), copies));
        }

        static object CopyValue(object value, Dictionary<object, object> copies)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (copies.TryGetValue(value, out var copy))
                return copy;
            if (value is Object)
                return value;
            if (value is Array array)
            {
                var items = (Array)array.Clone();
                for (int i = 0; i < items.Length; i++)
                    items.SetValue(CopyValue(array.GetValue(i), copies), i);
                return items;
            }
            if (value is IList list)
            {
                var items = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    items.Add(CopyValue(item, copies));
                return items;
            }
            if (!value.GetType().IsDefined(typeof(SerializableAttribute), false))
                return value;
            copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
            CopyFields(value, copy, copies);
            return copy;
        }
    }
}
