// Stand-in for the core of the Unity engine (UnityEngine): objects, components, transforms, time,
// the log and the keyboard, and the engine's loop (Engine), which the game's start and tests drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
#pragma warning restore CS0660, CS0661
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>A destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform root = Engine.RootOf(original).transform;
            return Instantiate(original, root.position, root.rotation);
        }

        /// <summary>
        /// Copies the object with its children and their components' fields into the scene; a field that
        /// points into the copied hierarchy points into the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Engine.Copy(Engine.RootOf(original), null, copies);
            copy.name += "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (Object o in copies.Values)
                for (Type type = o.GetType(); type != null; type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(Engine.Declared))
                        if (field.GetValue(o) is Object target && copies.TryGetValue(target, out Object inCopy))
                            field.SetValue(o, inCopy);
            Engine.Wake(Engine.Tree(copy));
            return (T)copies[original];
        }

        /// <summary>The object and its children leave the scene at the end of the step.</summary>
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();
        public static T FindFirstObjectByType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
        public static T FindAnyObjectByType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>An object first activated during play gets its Awake then.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(Engine.Tree(this));
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(new[] { this });
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Self first, then the children.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>Self first, then the parents.</summary>
        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    /// <summary>World position and rotation follow the parent.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse * value;
        }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        /// <summary>Turns forward (+z) toward the target; no change when it stands at the same point.</summary>
        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 1e-5f)
                rotation = Quaternion.Toward(direction);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float degrees)
        {
            Quaternion turn = Quaternion.AngleAxis(degrees, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Time
    {
        /// <summary>The frame's time times timeScale; inside FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>Writes a line a message on standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Log("warning: " + message);
        public static void LogError(object message) => Log("error: " + message);
    }

    public enum KeyCode { Space, W, A, S, D }

    /// <summary>The keyboard, whose keys the start presses and releases.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>True in the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void Press(KeyCode key)
        {
            if (held.Add(key))
                down.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);
    }

    /// <summary>The engine's loop; the start and the tests drive it.</summary>
    public static class Engine
    {
        internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> scene = new List<GameObject>(), doomed = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        private static bool loaded;
        private static float gathered;

        /// <summary>Takes the object and its children out of the scene: a template that gets no messages and is never found.</summary>
        public static GameObject Prefab(GameObject root)
        {
            scene.RemoveAll(Tree(root).Contains);
            return root;
        }

        /// <summary>
        /// A frame of the given seconds: the loaded scene wakes at the first one; fixed steps run for the
        /// scaled time gathered, then Update.
        /// </summary>
        public static void Frame(float seconds)
        {
            if (!loaded)
            {
                loaded = true;
                Wake(scene);
            }
            for (gathered += seconds * Time.timeScale; gathered >= Time.fixedDeltaTime - 1e-5f; gathered -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Step("FixedUpdate");
                Touch();
                Flush();
            }
            Time.deltaTime = seconds * Time.timeScale;
            Step("Update");
            Flush();
            Input.down.Clear();
        }

        /// <summary>Destroys every object in the scene; the next scene loads at its first frame.</summary>
        public static void Clear()
        {
            doomed.AddRange(scene);
            Flush();
            loaded = false;
            contacts.Clear();
            gathered = 0f;
            Time.timeScale = 1f;
            Input.held.Clear();
            Input.down.Clear();
        }

        internal static List<T> Live<T>() =>
            scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToList();

        internal static GameObject RootOf(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

        internal static List<GameObject> Tree(GameObject root) =>
            root.transform.children.SelectMany(child => Tree(child.gameObject)).Prepend(root).ToList();

        internal static void Wake(IEnumerable<GameObject> objects)
        {
            if (!loaded)
                return;
            foreach (GameObject go in objects.ToList())
                if (scene.Contains(go) && go.activeInHierarchy)
                    foreach (Component component in go.components.ToList())
                        if (!component.awoken)
                        {
                            component.awoken = true;
                            Send(component, "Awake");
                        }
        }

        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var go = new GameObject(original.name) { activeSelf = original.activeSelf };
            copies[original] = go;
            copies[original.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components.Skip(1))
            {
                var copy = (Component)component.Clone();
                copy.awoken = copy.started = false;
                go.components.Add(copy);
                copies[component] = copy;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, go.transform, copies);
            return go;
        }

        /// <summary>Start runs once, before a script's first FixedUpdate or Update.</summary>
        private static void Step(string message)
        {
            foreach (Component component in Live<Component>())
                if (component.awoken && !component.started)
                {
                    component.started = true;
                    Send(component, "Start");
                }
            foreach (Component component in Live<Component>())
                Send(component, message);
        }

        /// <summary>
        /// Two colliders of different root objects whose bounds overlap make a contact; when it begins,
        /// each side's object gets OnTriggerEnter2D naming the other collider.
        /// </summary>
        private static void Touch()
        {
            List<Collider2D> colliders = Live<Collider2D>();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Root(colliders[i].transform) != Root(colliders[j].transform) && Overlap(colliders[i].bounds, colliders[j].bounds))
                        now.Add((colliders[i], colliders[j]));
            List<(Collider2D, Collider2D)> begun = now.Where(pair => !contacts.Contains(pair)).ToList();
            contacts = now.ToHashSet();
            foreach ((Collider2D a, Collider2D b) in begun)
            {
                foreach (Component component in a.gameObject.components.ToList())
                    Send(component, "OnTriggerEnter2D", b);
                foreach (Component component in b.gameObject.components.ToList())
                    Send(component, "OnTriggerEnter2D", a);
            }
        }

        private static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

        private static bool Overlap(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;

        private static void Flush()
        {
            foreach (GameObject go in doomed.ToList())
            {
                go.transform.parent?.children.Remove(go.transform);
                foreach (GameObject gone in Tree(go))
                {
                    scene.Remove(gone);
                    gone.destroyed = true;
                    gone.components.ForEach(component => component.destroyed = true);
                }
            }
            doomed.Clear();
        }

        /// <summary>
        /// Calls the script's message by name, private or not, the most derived declaration first; an
        /// exception is logged and play goes on.
        /// </summary>
        private static void Send(Component component, string message, params object[] args)
        {
            Type type = component.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type declaring = type; method == null && declaring != null; declaring = declaring.BaseType)
                    method = declaring.GetMethod(message, Declared);
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
