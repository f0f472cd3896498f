// Stand-in for the Unity engine, written for this game's scripts: objects, components,
// transforms and the player loop that sends the scripts' messages on a clock of 1/60 s frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        private bool active;
        public readonly Transform transform;

        public GameObject(string name, Transform parent = null, bool active = true)
        {
            this.name = name;
            this.active = active;
            // Every object gets a RectTransform here, whereas Unity gives a new GameObject a plain
            // Transform. Its parent and starting active state are constructor arguments, which
            // Unity's constructor does not take.
            transform = AddComponent<RectTransform>();
            transform.SetParent(parent);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (Engine.root != null) Engine.Refresh(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: switching it sends no OnEnable or OnDisable here, and Update still
        /// reaches disabled scripts. Unity sends those messages and skips Update on a disabled
        /// script.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void StopAllCoroutines() => Engine.Stop(this);

        public void Invoke(string methodName, float time) => Engine.Later(time, () => Engine.Send(this, methodName));

        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = Vector3.one;
        public virtual Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get => parent == null ? new Vector3(Engine.width / 2f, Engine.height / 2f, 0) : parent.position + localPosition;
            // Setting position on the root throws here, because parent is null, whereas Unity sets
            // a root's position.
            set => localPosition = value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parent.children.IndexOf(this);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }

        /// <summary>
        /// The local position is kept as it is, whereas Unity's SetParent by default keeps the
        /// world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    /// <summary>Pivot in the middle: the rect lies between its anchors' corners plus the offsets.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = Vector2.one * 0.5f, anchorMax = Vector2.one * 0.5f, offsetMin, offsetMax;

        public Vector2 sizeDelta
        {
            get => offsetMax - offsetMin;
            set
            {
                Vector2 centre = (offsetMin + offsetMax) * 0.5f;
                offsetMin = centre - value * 0.5f;
                offsetMax = centre + value * 0.5f;
            }
        }

        private Vector2 Size() => parent == null ? new Vector2(Engine.width, Engine.height) : Vector2.Scale(((RectTransform)parent).Size(), anchorMax - anchorMin) + sizeDelta;

        private Vector2 AnchorCentre() => parent == null ? Vector2.zero : Vector2.Scale(((RectTransform)parent).Size(), (anchorMin + anchorMax) * 0.5f - Vector2.one * 0.5f);

        public Rect rect
        {
            get
            {
                Vector2 size = Size();
                return new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
            }
        }

        public override Vector3 localPosition
        {
            get => AnchorCentre() + (offsetMin + offsetMax) * 0.5f;
            set
            {
                Vector2 move = (Vector2)value - (Vector2)localPosition;
                offsetMin += move;
                offsetMax += move;
            }
        }
    }

    /// <summary>The host's side of the player: loading, frames, the screen and quitting.</summary>
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double due;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<(double due, Action action)> calls = new List<(double, Action)>();
        private static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        private static int frame;
        public static GameObject root { get; private set; }
        public static int width = 1080, height = 1920;

        public static double time => frame / 60.0;

        public static void Reset()
        {
            root = null;
            routines.Clear();
            calls.Clear();
            starting.Clear();
            frame = 0;
            width = 1080;
            height = 1920;
        }

        public static void Load(GameObject canvas)
        {
            root = canvas;
            Activate(canvas);
        }

        public static IEnumerable<GameObject> Walk(GameObject top) =>
            new[] { top }.Concat(top.transform.children.SelectMany(child => Walk(child.gameObject)));

        private static IEnumerable<MonoBehaviour> Scripts(GameObject top) =>
            Walk(top).ToList().Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static void Send(MonoBehaviour script, string message) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static void Refresh(GameObject changed)
        {
            if (changed.activeInHierarchy)
            {
                Activate(changed);
                return;
            }
            foreach (GameObject o in Walk(changed)) o.live = false;
            // Scripts under an object switched off lose their coroutines but get no OnDisable
            // here, which Unity would send.
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        private static void Activate(GameObject top)
        {
            foreach (GameObject o in Walk(top).ToList())
            {
                if (o.live || !o.activeInHierarchy) continue;
                o.live = true;
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!script.awake)
                    {
                        script.awake = true;
                        Send(script, "Awake");
                    }
                    Send(script, "OnEnable");
                    if (!script.started && !starting.Contains(script)) starting.Add(script);
                }
            }
            foreach (MonoBehaviour script in Scripts(top)) Send(script, "OnRectTransformDimensionsChange");
        }

        internal static void Step(MonoBehaviour owner, IEnumerator steps)
        {
            if (!steps.MoveNext() || !owner.gameObject.activeInHierarchy) return;
            float wait = steps.Current is WaitForSeconds seconds ? seconds.seconds : 0.001f;
            routines.Add(new Routine { owner = owner, steps = steps, due = time + wait });
        }

        internal static void Stop(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        internal static void Later(double seconds, Action action) => calls.Add((time + seconds, action));

        private static bool Due(double due) => time >= due - 1e-6;

        public static void Frame()
        {
            frame++;
            foreach (MonoBehaviour script in starting.Where(s => s.gameObject.live).ToList())
            {
                starting.Remove(script);
                script.started = true;
                Send(script, "Start");
            }
            foreach (MonoBehaviour script in Scripts(root)) Send(script, "Update");
            foreach (var call in calls.Where(c => Due(c.due)).ToList())
            {
                calls.Remove(call);
                call.action();
            }
            foreach (Routine routine in routines.Where(r => Due(r.due)).ToList())
            {
                if (routines.Remove(routine)) Step(routine.owner, routine.steps);
            }
            foreach (GameObject o in Walk(root).Where(o => o.live).ToList()) o.GetComponent<UI.GridLayoutGroup>()?.Layout();
        }

        public static void SetScreen(int newWidth, int newHeight)
        {
            width = newWidth;
            height = newHeight;
            foreach (MonoBehaviour script in Scripts(root)) Send(script, "OnRectTransformDimensionsChange");
        }

        public static void Quit()
        {
            foreach (GameObject o in Walk(root).ToList())
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => s.awake).ToList()) Send(script, "OnDestroy");
        }
    }
}
