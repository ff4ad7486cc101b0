// Stand-in for the Unity engine's object model (UnityEngine): objects, game objects and components,
// messages called by name, the frame, coroutines, prefab copies and scene loading. Unity can't run
// here; this plain replacement holds only the members that the game, its start and its tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public HideFlags hideFlags { get; set; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// The object leaves at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
                Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Engine.Root(go).kept = true;
        }

        /// <summary>
        /// Copies the hierarchy into the current scene; references inside it point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Copy(original as GameObject, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    Engine.CopyFields(c, (Component)pair.Value, map);
            Engine.roots.Add(copy);
            if (copy.activeInHierarchy)
                Engine.Switch(copy, true);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;

        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject(string name = "GameObject") : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
                Engine.roots.Add(this);
        }

        /// <summary>
        /// A template for the host's prefabs: outside every scene, it runs nothing.
        /// </summary>
        public static GameObject CreatePrefab(string name) => new GameObject(name, false);

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool inScene => Engine.roots.Contains(Engine.Root(this));

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && inScene)
                Engine.Switch(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (inScene && activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Searches this object and its children, active ones only.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>
        /// The name is matched whole; Unity's Find also takes a path such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A message that no component defines is skipped silently; Unity's SendMessage, whose
        /// default is RequireReceiver, logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                Engine.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy && gameObject.inScene)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; the frame resumes it after that.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            // The routine starts even on an inactive object and runs to its first yield; Unity
            // refuses with an error when the game object is inactive.
            Engine.Resume(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            // Only OnEnable is sent here; Unity also calls Awake, before OnEnable, on a
            // ScriptableObject it creates.
            Engine.Send(so, "OnEnable");
            return so;
        }
    }

    /// <summary>
    /// Parents neither rotate nor scale: a position is the parent's position plus the local one.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null)
                p.children.Add(this);
            else
                Engine.roots.Add(gameObject);
            position = world;
        }

        /// <summary>
        /// Adds to the local position whatever the rotation; Unity's Translate defaults to
        /// Space.Self and moves along the object's own rotated axes.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            localPosition += new Vector3(x, y, z);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>
    /// The host's side of the engine: it advances the game one frame at a time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// One frame of the given length: scene load, Start, rigidbodies, Update, coroutines, then the
        /// destroyed objects leave.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();
            UnityEngine.SceneManagement.SceneManager.LoadPending();
            foreach (Component c in Components().Where(Runs))
                StartOnce(c);
            foreach (Rigidbody body in Components().OfType<Rigidbody>().Where(b => b.gameObject.activeInHierarchy))
                body.Step();
            foreach (Component c in Components())
            {
                if (!Runs(c))
                    continue;
                StartOnce(c);
                // Update is the only per-frame message here; Unity also sends FixedUpdate and
                // LateUpdate, which never run in this stub.
                Send(c, "Update");
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && (!co.owner || !co.owner.gameObject.activeInHierarchy))
                    co.done = true;
                else if (!co.done && Ready(co))
                    Resume(co);
            }
            coroutines.RemoveAll(co => co.done);
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
        }

        /// <summary>
        /// Ends the running game: every object goes, time starts again from zero.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
                DestroyNow(root);
            destroyQueue.Clear();
            coroutines.Clear();
            UnityEngine.SceneManagement.SceneManager.Reset();
            Time.time = 0;
            Time.timeScale = 1;
        }

        static bool Runs(Component c) => c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy && c.gameObject.inScene;

        static void StartOnce(Component c)
        {
            if (c.started)
                return;
            c.started = true;
            Send(c, "Start");
        }

        static bool Ready(Coroutine co)
        {
            if (co.frame == Time.frameCount)
                return false;
            if (co.wait is WaitForSeconds)
                return Time.time >= co.until;
            if (co.wait is AsyncOperation op)
                return op.isDone;
            // Any other yielded value, a Coroutine included, resumes on the next frame; Unity
            // waits for a yielded Coroutine to finish.
            return true;
        }

        internal static void Resume(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
                return;
            }
            co.wait = co.routine.Current;
            co.frame = Time.frameCount;
            if (co.wait is WaitForSeconds w)
                co.until = Time.time + w.seconds;
        }

        internal static GameObject Root(GameObject go) => go.transform.parent == null ? go : Root(go.transform.parent.gameObject);

        internal static List<GameObject> Objects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
                Collect(root, list);
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, list);
        }

        static List<Component> Components() => Objects().SelectMany(g => g.components).ToList();

        /// <summary>
        /// Calls a message by name, private ones too; an exception in it is logged.
        /// </summary>
        internal static void Send(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            if (m == null)
                return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed)
                Send(c, "OnEnable");
        }

        /// <summary>
        /// An object and its active children become active or inactive.
        /// </summary>
        internal static void Switch(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (on)
                {
                    Wake(c);
                    continue;
                }
                if (c is Behaviour b && b.enabled && c.awoken)
                    Send(c, "OnDisable");
                coroutines.ForEach(co => co.done |= co.owner == c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active)
                    Switch(child.gameObject, on);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject go)
            {
                go.SetActive(false);
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    DestroyNow(c);
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.enabled && c.awoken && c.gameObject.activeInHierarchy && c.gameObject.inScene)
                    Send(c, "OnDisable");
                if (c.awoken)
                    Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                coroutines.ForEach(co => co.done |= co.owner == c);
            }
            o.destroyed = true;
        }

        internal static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name; Unity's Instantiate appends "(Clone)" to it.
            var go = new GameObject(src.name, false) { tag = src.tag, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.rotation = src.transform.rotation;
            go.transform.localScale = src.transform.localScale;
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                copy.gameObject = go;
                if (copy is Behaviour b)
                    b.isEnabled = ((Behaviour)c).isEnabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            // Every instance field below MonoBehaviour is copied, private and non-serialized ones
            // too; Unity's Instantiate copies only serialized fields, those that are public or
            // marked SerializeField.
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Map(f.GetValue(src), map));
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Map(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// The host registers a builder for each scene name; a load replaces every object that is not
    /// kept by DontDestroyOnLoad with what the builder makes.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string activeScene = "";
        static string pendingScene;
        static AsyncOperation pending;

        public static void AddScene(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        /// <summary>
        /// The load happens at the start of the next frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pendingScene = sceneName;
            return pending = new AsyncOperation();
        }

        internal static void Reset()
        {
            activeScene = "";
            pending = null;
        }

        internal static void LoadPending()
        {
            // A name with no builder leaves the load pending, and its AsyncOperation is never
            // done; Unity's LoadSceneAsync logs an error and returns null for a scene that is not
            // in the build.
            if (pending == null || !builders.ContainsKey(pendingScene))
                return;
            foreach (GameObject root in Engine.roots.ToArray())
                if (!root.kept)
                    Engine.DestroyNow(root);
            activeScene = pendingScene;
            builders[pendingScene]();
            pending.isDone = true;
            pending = null;
        }
    }
}
