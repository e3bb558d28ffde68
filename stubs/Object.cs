// Stand-in for Unity's object model and player loop (Unity cannot run here): objects, components,
// messages, coroutines, contacts, destruction and scene loading, as far as the game relies on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// A component passed as original fails this cast in this stub. Unity instead clones the
        /// component's whole GameObject and returns the matching component of the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);

        // At the end of the frame, or t seconds later.
        public static void Destroy(Object o, float t = 0) => Engine.doomed.Add((o, Time.time + t));
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
        public static Object FindObjectOfType(Type type) => FindObjectsOfType<Object>().FirstOrDefault(type.IsInstanceOfType);
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        // Live objects that are active in the hierarchy, with their components.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating an object here sends only Awake. Unity also sends OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Awaken(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        // Active objects only, this one first.
        public T GetComponentInChildren<T>() => !activeInHierarchy ? default :
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        public bool CompareTag(string t) => tag == t;
        /// <summary>
        /// Only an exact name matches here. In Unity, a name containing '/' is followed as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string t) => FindObjectsOfType<GameObject>().Where(g => g.tag == t).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled sends no OnEnable or OnDisable in this stub, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs at once to its first yield, then once a frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            Engine.Step(c);
            return c;
        }

        public Coroutine StartCoroutine(string method)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) return StartCoroutine((IEnumerator)m.Invoke(this, null));
            Debug.Log("Coroutine '" + method + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(Coroutine c) => c.done = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The host's side of the stand-in: scenes by build index, the frame loop and a reset for tests.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(Object target, float at)> doomed = new List<(Object, float)>();
        internal static int sceneToLoad = -1;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad and builds the scene anew; it starts before
        /// any input reaches it, as Unity's Start comes before the Update that handles input.
        /// </summary>
        public static void Load(int index)
        {
            sceneToLoad = -1;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
            Scenes[index]();
            StartAll();
        }

        public static void Run(int frames, float seconds = 0.02f)
        {
            for (int i = 0; i < frames; i++) Frame(seconds);
        }

        /// <summary>Forgets every object, pref, timer and seed, for a test.</summary>
        public static void Reset()
        {
            foreach (var o in objects.SelectMany(g => g.components.Prepend<Object>(g))) o.destroyed = true;
            objects.Clear(); routines.Clear(); doomed.Clear(); touching.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.renderedFrameCount = 0;
            Random.InitState(0);
            CharacterController.groundHalfSide = 100;
            sceneToLoad = -1;
        }

        static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.renderedFrameCount++;
            Contacts();
            foreach (var b in StartAll().Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy)) Send(b, "Update");
            foreach (var c in routines.ToList()) if (c.frame != Time.renderedFrameCount) Step(c);
            routines.RemoveAll(c => c.done);
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList()) { doomed.Remove(d); Kill(d.target); }
            if (sceneToLoad >= 0) Load(sceneToLoad);
        }

        // Start once, before the first Update, for each enabled behaviour on an active object.
        static List<Behaviour> StartAll()
        {
            var live = Object.FindObjectsOfType<Behaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started && b.enabled && b && b.gameObject.activeInHierarchy)) { b.started = true; Send(b, "Start"); }
            return live;
        }

        internal static void Step(Coroutine c)
        {
            c.frame = Time.renderedFrameCount;
            if (!c.done && (!c.owner || !c.owner.gameObject.activeInHierarchy)) c.done = true;
            if (c.done || Time.time < c.wakeAt) return;
            // Any yielded value other than WaitForSeconds resumes on the next frame, so a yielded
            // Coroutine or nested IEnumerator is not waited for. Unity runs such a routine to its
            // end before resuming.
            if (!c.routine.MoveNext()) c.done = true;
            else c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        // Every collider is a sphere of its radius; a trigger pair stays in touch each frame, a solid pair
        // collides once when the two begin to overlap.
        static void Contacts()
        {
            var all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Vector3 ab = a.transform.position - b.transform.position;
                    // This stub needs no Rigidbody and ignores layers. In Unity, a pair reports
                    // contact only when a Rigidbody or CharacterController takes part and the
                    // layer collision matrix lets the two layers collide.
                    if (a.gameObject == b.gameObject || ab.magnitude > a.radius + b.radius
                        || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                    // Only OnTriggerStay and OnCollisionEnter are sent here. Unity also sends
                    // OnTriggerEnter, OnTriggerExit, OnCollisionStay and OnCollisionExit.
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendAll(a.gameObject, "OnTriggerStay", b);
                        SendAll(b.gameObject, "OnTriggerStay", a);
                    }
                    else if (now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        SendAll(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject, ab.normalized));
                        SendAll(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject, -ab.normalized));
                    }
                }
            touching = now;
        }

        static void SendAll(GameObject g, string message, object arg)
        {
            foreach (var b in g.GetComponents<MonoBehaviour>()) if (b) Send(b, message, arg);
        }

        internal static void Send(Component c, string message, object arg = null)
        {
            if (!methods.TryGetValue((c.GetType(), message), out var m))
                methods[(c.GetType(), message)] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        // Awake for each component that first sits on an active object.
        internal static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components.ToList().Where(c => !c.awoken)) { c.awoken = true; Send(c, "Awake"); }
            foreach (var t in g.transform.children.ToList()) Awaken(t.gameObject);
        }

        internal static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                g.transform.parent?.children.Remove(g.transform);
                foreach (var t in g.transform.children.ToList()) Kill(t.gameObject);
                foreach (var c in g.components.ToList()) Kill(c);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c.awoken) Send(c, "OnDestroy");
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        // An active copy named "X(Clone)"; fields that pointed into the original point into the copy.
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            // Every instance field is carried over here, private ones included. Unity copies only
            // serialized fields and leaves the others at their initial values.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            // The copy is always active here. Unity keeps the original's active state, so an
            // inactive original gives an inactive clone.
            copy.active = true;
            Awaken(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = false };
            var t = g.transform;
            (t.localPosition, t.localRotation, t.localScale) = (original.transform.localPosition, original.transform.localRotation, original.transform.localScale);
            map[original] = g;
            map[original.transform] = t;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var child in original.transform.children)
            {
                var cg = Copy(child.gameObject, map);
                cg.active = child.gameObject.active;
                cg.transform.parentTransform = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // A namespace with no type is not seen from other assemblies; menuController imports this one.
    class Placeholder { }
}
