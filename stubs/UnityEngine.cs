// Stand-in for the Unity engine (UnityEngine): its object model and a frame loop on simulated
// time, driven by the host program in example/. Only what the game's scripts call, plus Engine,
// the host's handle on frames, input, scene loading and the event log. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// In this stub the rotation argument is ignored, unlike Unity, which gives the copy that
    /// rotation; the copy keeps the original's own euler angles instead.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool dead;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Engine.Copy(original as GameObject, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            return copy as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        internal Object Clone() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent need in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(need.type.IsInstanceOfType))
                    AddComponent(need.type);
            var c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A name holding '/' is compared whole here, whereas Unity reads such a name as a path
        /// down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    /// <summary>position is world, localPosition the offset from the parent; the parent's scale
    /// and rotation are ignored.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)); }
            set { euler = value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// The angles are added axis by axis here, unlike Unity, which applies them as one rotation
        /// about the local axes, so only a turn about a single axis comes out the same.
        /// </summary>
        public void Rotate(Vector3 eulers) { euler = euler + eulers; }

        static float Wrap(float angle) { return ((angle % 360) + 360) % 360; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.Now + time, rate = repeatRate });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(r => r.owner == this); }

        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(r => r.owner == this && r.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    /// <summary>
    /// The host's handle on the engine. A frame is 1/60 s: Start for new behaviours, Update, then
    /// coroutines, invokes and tweens; destroyed objects go and a requested LoadLevel happens at
    /// its end. Every effect the outside world would see is a line of Log.
    /// </summary>
    public static class Engine
    {
        internal class Repeat
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double next;
            internal float rate;
        }

        public const float FrameTime = 1f / 60f;
        const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        internal static int level;
        internal static int? pendingLoad;

        public static readonly List<string> Log = new List<string>();
        public static Action<string> Output;
        public static Action<int> BuildScene;
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        /// <summary>The keys that went down this frame.</summary>
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static bool MouseDown;
        public static Vector3 Pointer;
        static int Frames;

        internal static double Now { get { return Frames / 60.0; } }

        /// <summary>Every object in the scene, oldest first.</summary>
        public static IEnumerable<GameObject> Scene { get { return objects; } }

        internal static void Emit(string line)
        {
            Log.Add(line);
            Output?.Invoke(line);
        }

        /// <summary>One frame; beforeUpdate runs where Unity sends mouse events.</summary>
        public static void Frame(Action beforeUpdate = null)
        {
            Frames++;
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started && b.enabled))
            {
                b.started = true;
                // A Start returning IEnumerator is only called here, so its body never runs,
                // whereas Unity runs such a Start as a coroutine.
                Call(b, "Start");
            }
            beforeUpdate?.Invoke();
            foreach (var b in behaviours.Where(b => b.started && b.enabled && !Dead(b)))
                Call(b, "Update");
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && Now >= c.resumeAt - 1e-6)
                    Step(c);
            foreach (var r in invokes.ToList())
                if (invokes.Contains(r) && Now >= r.next - 1e-6)
                {
                    r.next += r.rate;
                    Call(r.owner, r.method);
                }
            DG.Tweening.Tweener.StepAll();
            Sweep();
            if (pendingLoad is int n)
                Load(n);
        }

        /// <summary>As Application.LoadLevel at a frame's end: all but the kept objects go, then
        /// the host builds scene n.</summary>
        public static void Load(int n)
        {
            pendingLoad = null;
            foreach (var o in objects.ToList())
            {
                var root = o.transform;
                while (root.parent != null)
                    root = root.parent;
                if (!root.gameObject.kept)
                    Kill(o);
            }
            Sweep();
            level = n;
            Emit("load: " + n);
            BuildScene?.Invoke(n);
        }

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (var child in go.transform.children)
                Prefab(child.gameObject);
        }

        /// <summary>Calls method on each script of go, reading string arguments as the parameters'
        /// types, as Unity's messages and a UI button do.</summary>
        public static void Send(GameObject go, string method, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                Call(b, method, args);
        }

        /// <summary>Forgets everything: scene, kept objects, time, input, prefs and log.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            doomed.Clear();
            prefs.Clear();
            Log.Clear();
            Keys.Clear();
            KeysDown.Clear();
            Cursor.visible = true;
            DG.Tweening.Tweener.all.Clear();
            EventSystems.EventSystem.current.SetSelectedGameObject(null);
            MouseDown = false;
            pendingLoad = null;
            Frames = 0;
        }

        internal static object Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethods(Methods).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null)
                return null;
            var ps = m.GetParameters();
            try
            {
                return m.Invoke(target, args.Select((a, i) => a is string s && ps[i].ParameterType != typeof(string)
                    ? Convert.ChangeType(s, ps[i].ParameterType, CultureInfo.InvariantCulture) : a).ToArray());
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Emit("exception: " + e.GetType().Name + ": " + e.Message + " (" + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
                coroutines.Remove(c);
            else
                c.resumeAt = Now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0.001);
        }

        internal static bool Dead(Component c)
        {
            return c.dead || c.gameObject.dead;
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null)
                doomed.Add(obj);
        }

        static void Kill(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>())
                Call(b, "OnDestroy");
            go.dead = true;
            objects.Remove(go);
            foreach (var child in go.transform.children.ToList())
                Kill(child.gameObject);
        }

        static void Sweep()
        {
            foreach (var obj in doomed.ToList())
            {
                if (obj is GameObject go)
                {
                    Kill(go);
                    go.transform.parent = null;
                }
                else if (obj is Component c)
                {
                    Call(c, "OnDestroy");
                    c.dead = true;
                    c.gameObject.components.Remove(c);
                }
            }
            doomed.Clear();
            coroutines.RemoveAll(c => Dead(c.owner));
            invokes.RemoveAll(r => Dead(r.owner));
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            go.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Clone();
                copy.gameObject = go;
                if (copy is MonoBehaviour m)
                    m.started = false;
                go.components.Add(copy);
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, go.transform);
            return go;
        }
    }
}
