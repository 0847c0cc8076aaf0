// Stand-in for the Unity 4 engine, which these machines cannot run: the object model, the
// lifecycle, coroutines, 2D triggers and the frame loop that src/ relies on, and nothing more.
// Engine is the stand-in's own surface, through which the host program (example/) plays the
// engine's part: it runs the frames and builds the scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        string objectName;
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && (object)a == (object)b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        /// <summary>
        /// Equals compares references only, so a destroyed object is not Equals to null here,
        /// unlike Unity, whose Object.Equals matches its == operator.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }

        /// <summary>
        /// Only a GameObject can be copied here, since a component argument fails the cast, while
        /// Unity's Instantiate copies a component's whole object and returns the new component.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }
        public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = obj is GameObject ? ((GameObject)obj).transform : ((Component)obj).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public Rigidbody2D rigidbody2D { get { return go.GetComponent<Rigidbody2D>(); } }
        public Camera camera { get { return go.GetComponent<Camera>(); } }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && go.activeInHierarchy) Engine.SetLive(mb, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        readonly Transform trans;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform { go = this };
            components.Add(trans);
            Engine.roots.Add(this);
        }

        public Transform transform { get { return trans; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.HierarchyChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            Engine.Walk(this, includeInactive, g => found.AddRange(g.components.OfType<T>()));
            return found.ToArray();
        }
        public bool CompareTag(string t) { return tag == t; }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                received |= Engine.Call(c, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.ActiveObjects().FirstOrDefault(g => g.tag == tag); }

        /// <summary>The active object at a path of names from a root, such as "UI_Root_Home(Clone)/Menu/Play".</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Trim('/').Split('/');
            // A path of a single name matches only a root here, unlike Unity, where a name with no
            // slash finds an active object of that name at any depth.
            GameObject go = Engine.roots.FirstOrDefault(g => g.name == names[0] && g.activeInHierarchy);
            for (int i = 1; i < names.Length && go != null; i++)
            {
                go = go.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == names[i] && g.activeSelf);
            }
            return go;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                bool was = go.activeInHierarchy;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Engine.roots.Remove(go);
                // Local position, rotation and scale are kept, so the world position moves with
                // the new parent, while Unity's parent setter keeps the world position and adjusts
                // the local values.
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else Engine.roots.Add(go);
                Engine.HierarchyChanged(go, was);
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }
        public Vector3 eulerAngles
        {
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        // Rotation is taken about z only: the game is 2D.
        public Vector3 TransformPoint(Vector3 p)
        {
            return position + Rotate(Vector3.Scale(p, lossyScale), eulerAngles.z);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, r = Rotate(p - position, -eulerAngles.z);
            return new Vector3(s.x == 0 ? 0 : r.x / s.x, s.y == 0 ? 0 : r.y / s.y, s.z == 0 ? 0 : r.z / s.z);
        }
        static Vector3 Rotate(Vector3 v, float degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
        internal int frame;
    }

    /// <summary>
    /// The stand-in's frame loop and lifecycle. Frame() runs one frame of 1/60 s: Start, Update,
    /// coroutines, LateUpdate, 2D triggers, OnGUI, then the end of frame (Destroy, LoadLevel).
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int loading;
        internal static string pendingLevel;
        static bool inFrame;
        static int frameCount;

        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> BuildScene;
        /// <summary>Keys held during the next frame.</summary>
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        /// <summary>Where the speaker, console, renderer and SDK stand-ins print.</summary>
        public static TextWriter Out = Console.Out;
        public static bool QuitRequested;

        internal static void Print(object text) { Out.WriteLine(text); }

        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        public static void Frame()
        {
            inFrame = true;
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects()) all.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (MonoBehaviour mb in all)
            {
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
            Each(all, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.frame == frameCount || !coroutines.Contains(c)) continue;
                c.wait -= Time.deltaTime;
                if (c.wait <= 0.0001f && !Step(c)) coroutines.Remove(c);
            }
            Each(all, "LateUpdate");
            Triggers();
            // OnGUI is called once per frame, while Unity calls it at least twice per frame
            // (layout and repaint) and again for each input event.
            Each(all, "OnGUI");
            frameCount++;
            inFrame = false;
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingLevel != null) LoadLevel(pendingLevel);
        }

        /// <summary>Destroys every root not kept across loads, then builds and wakes the named scene.</summary>
        public static void LoadLevel(string name)
        {
            pendingLevel = null;
            foreach (GameObject go in roots.ToArray())
            {
                if (!go.kept && (go.hideFlags & HideFlags.DontSave) == 0) DestroyNow(go);
            }
            Application.loadedLevelName = name;
            loading++;
            BuildScene(name);
            loading--;
            foreach (GameObject go in roots.ToArray()) WakeTree(go);
        }

        /// <summary>Destroys every object and clears the engine's state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            doomed.Clear();
            coroutines.Clear();
            touching.Clear();
            Keys.Clear();
            pendingLevel = null;
            loading = 0;
            inFrame = false;
            Application.loadedLevelName = null;
            Time.timeScale = 1f;
            QuitRequested = false;
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void Each(List<MonoBehaviour> all, string message)
        {
            foreach (MonoBehaviour mb in all)
            {
                if (Runs(mb) && mb.started) Call(mb, message, null);
            }
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in roots.ToArray()) Walk(go, false, found.Add);
            return found;
        }

        internal static void Walk(GameObject go, bool includeInactive, Action<GameObject> visit)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            visit(go);
            foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, includeInactive, visit);
        }

        /// <summary>Calls the named method, public or not, with or without its one argument.</summary>
        internal static bool Call(Component c, string name, object arg)
        {
            MethodInfo m;
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (loading > 0 || mb == null || mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake", null);
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) SetLive(mb, true);
        }

        static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && mb.enabled && !mb.destroyed) SetLive(mb, true);
                else Wake(c);
            }
            foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
        }

        internal static void SetLive(MonoBehaviour mb, bool value)
        {
            if (mb.live == value) return;
            mb.live = value;
            Call(mb, value ? "OnEnable" : "OnDisable", null);
        }

        internal static void HierarchyChanged(GameObject go, bool was)
        {
            if (go.activeInHierarchy == was || loading > 0) return;
            if (was) Walk(go, true, Sleep);
            else WakeTree(go);
        }

        // An object gone inactive: its behaviours get OnDisable and its coroutines stop.
        static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                coroutines.RemoveAll(c => c.owner == mb);
                SetLive(mb, false);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Kill((Component)o);
                ((Component)o).go.components.Remove((Component)o);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) Kill(c);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
            go.destroyed = true;
        }

        static void Kill(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                SetLive(mb, false);
                coroutines.RemoveAll(x => x.owner == mb);
                if (mb.awoken) Call(mb, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        // Runs the coroutine to its next yield; false once it has ended. One started between
        // frames goes on in the next frame.
        static bool Step(Coroutine c)
        {
            c.frame = inFrame ? frameCount : frameCount - 1;
            if (!c.routine.MoveNext()) return false;
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays; any other yielded value, including a Coroutine from
            // StartCoroutine, resumes on the next frame, while Unity waits for a yielded coroutine
            // to finish.
            c.wait = w == null ? 0f : w.seconds;
            return true;
        }

        // Where two active 2D colliders first overlap, one a trigger and one with a Rigidbody2D,
        // both objects get OnTriggerEnter2D(other).
        static void Triggers()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject go in ActiveObjects()) all.AddRange(go.components.OfType<Collider2D>().Where(c => c.enabled));
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || (Body(a) == null && Body(b) == null) || !Collider2D.Overlap(a, b)) continue;
                    (int, int) key = (a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                }
            }
            // A pair that stops overlapping only drops out of touching, and no OnTriggerStay2D or
            // OnTriggerExit2D is sent. Triggers are checked once per frame after LateUpdate, while
            // Unity raises these messages in its physics step before Update and also sends exit
            // and stay.
            touching = now;
        }

        static Rigidbody2D Body(Collider2D c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }

        /// <summary>Copies an object with its children and components; references inside the copy point into the copy.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            loading++;
            GameObject copy = CloneTree(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = original.name + "(Clone)";
            loading--;
            if (loading == 0) WakeTree(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            go.transform.localScale = src.transform.localScale;
            if (parent != null) go.transform.parent = parent;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.go = go;
                if (c is Behaviour) ((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        // Copies what Unity serializes: public fields of plain, engine, object-reference and
        // [Serializable] types, and lists and arrays of them.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Private fields marked [SerializeField] are not copied and keep their initial values
            // in the copy, though Unity copies them.
            for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f.FieldType)) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
            if (t == typeof(object) || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Namespace == "UnityEngine" || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if ((object)o != null) return map.ContainsKey(o) ? map[o] : o;
            if (v == null || v is string || v.GetType().IsValueType) return v;
            IList list = v as IList;
            if (list != null)
            {
                Array array = v as Array;
                IList copy = array != null ? Array.CreateInstance(array.GetType().GetElementType(), array.Length) : (IList)Activator.CreateInstance(v.GetType());
                for (int i = 0; i < list.Count; i++)
                {
                    if (array != null) copy[i] = CopyValue(list[i], map);
                    else copy.Add(CopyValue(list[i], map));
                }
                return copy;
            }
            object n = Activator.CreateInstance(v.GetType());
            CopyFields(v, n, map);
            return n;
        }
    }
}
