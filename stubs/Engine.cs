// Stand-in for the Unity engine's object model and player loop (UnityEngine), plain: only what the game's
// scripts, the example and the tests call. Host is the host's side: the build list, assets, the frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Transform parent) =>
            Host.Clone(original, parent, original.transform.localPosition, original.transform.rotation);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null) =>
            Host.Clone(original, parent, parent == null ? position : position - parent.position, rotation);
        public static void Destroy(Object obj) => Host.destroying.Add(obj);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.go.GetComponent<T>() is T found) return found;
            return default;
        }
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, asset;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.go.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            // Only Awake is sent on activation here; Unity also sends OnEnable on activation and
            // OnDisable on deactivation.
            activeSelf = value;
            foreach (var g in Host.Tree(this)) Host.Wake(g);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Host.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>Calls the method of that name, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) received |= Host.Send(mb, methodName, value);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        // No rotation is simulated: the axes stay the world's.
        public Vector3 right => new Vector3(1, 0, 0);
        public Vector3 up => new Vector3(0, 1, 0);
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
    }

    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, List<Object>> resources = new Dictionary<string, List<Object>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int? sceneToLoad;
        static bool loading;

        /// <summary>The build list: index, name and the code that builds the scene.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static string SceneName { get; private set; }
        public static bool Quitting { get; internal set; }
        public static IEnumerable<GameObject> Objects => objects.Where(g => g.activeInHierarchy);
        public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.prefs;

        public static void Reset()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear(); invokes.Clear(); destroying.Clear(); keys.Clear(); resources.Clear(); Scenes.Clear();
            PlayerPrefs.prefs.Clear();
            sceneToLoad = null; Quitting = false; Time.time = 0;
        }

        /// <summary>Takes a built object out of the scene: a prefab or other asset, never woken or updated.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            foreach (var g in Tree(go)) { g.asset = true; objects.Remove(g); }
            return go;
        }

        public static void AddResource(string path, Object asset)
        {
            if (!resources.ContainsKey(path)) resources[path] = new List<Object>();
            resources[path].Add(asset);
        }

        public static void PressKey(KeyCode key) => keys.Add(key);

        public static void Load(int index)
        {
            sceneToLoad = index;
            EndOfFrame();
        }

        /// <summary>One frame: Start, Update, due Invokes, then destroys and scene loads.</summary>
        public static void Frame(float deltaTime)
        {
            // No FixedUpdate, LateUpdate, coroutines or physics step run here, unlike Unity's
            // player loop; trigger messages arrive only when something sends them.
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var mb in Running()) if (!mb.started) { mb.started = true; Send(mb, "Start"); }
            foreach (var mb in Running()) if (mb.started && mb && mb.enabled) Send(mb, "Update");
            foreach (var call in invokes.Where(c => c.time <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (call.target) Send(call.target, call.method);
            }
            keys.Clear();
            EndOfFrame();
        }

        internal static List<MonoBehaviour> Running() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.awoken).ToList();

        static void EndOfFrame()
        {
            while (destroying.Count > 0 || sceneToLoad != null)
            {
                foreach (var o in destroying.ToList()) { destroying.Remove(o); DestroyNow(o); }
                if (sceneToLoad is int index)
                {
                    sceneToLoad = null;
                    foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
                    SceneName = Scenes[index].name;
                    loading = true;
                    Scenes[index].build();
                    loading = false;
                    objects.ToList().ForEach(Wake);
                }
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.go)));

        internal static void Wake(GameObject g)
        {
            if (loading || g.asset || g.destroyed || !g.activeInHierarchy) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken && mb) { mb.awoken = true; Send(mb, "Awake"); }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is GameObject g && !g.destroyed)
            {
                g.transform.parent = null;
                foreach (var x in Tree(g).ToList())
                {
                    x.components.ToList().ForEach(DestroyNow);
                    x.destroyed = true;
                    objects.Remove(x);
                }
            }
            else if (o is Component c && !c.destroyed)
            {
                // Unity sends OnDisable before OnDestroy to an enabled script; this stub sends
                // only OnDestroy.
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                c.destroyed = true;
                if (!(c is Transform)) c.go.components.Remove(c);
            }
        }

        /// <summary>Calls a message on a script; an exception is logged and the caller goes on, as the engine does.</summary>
        internal static bool Send(MonoBehaviour mb, string name, object value = null)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            if (m == null) return false;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                var error = e is TargetInvocationException ? e.InnerException : e;
                Debug.Log("Exception: " + error.GetType().Name + ": " + error.Message + " " + error.StackTrace?.Split('\n')[0].Trim());
            }
            return true;
        }

        /// <summary>Instantiate: each component made anew, its serialized fields copied with references into the copy remapped, then Awake.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3 localPosition, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(original, parent, map);
            root.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component)) CopyFields(pair.Key, pair.Value, map);
            root.transform.localPosition = localPosition;
            root.transform.rotation = rotation;
            foreach (var g in Tree(root)) Wake(g);
            return root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            copy.transform.parent = parent;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Skip(1)) map[c] = copy.AddComponent(c.GetType());
            foreach (var child in source.transform.children.ToList()) CloneTree(child.go, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o when map.TryGetValue(o, out var copy):
                    return copy;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Remap(item, map));
                    return newList;
                // Any other value is shared with the original, so a plain class instance held in a
                // field is the same object in the copy; Unity copies serializable classes by
                // value.
                default:
                    return value;
            }
        }
    }
}
