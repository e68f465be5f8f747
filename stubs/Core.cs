// Stand-in for the Unity engine, not Unity itself: objects, components, the frame loop, time and
// the mouse, with only the members that this project calls, under Unity's names. Engine and
// Input.SetMouse are the stand-in's own: the start program and the tests drive the frames with them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            // Components are shallow copies and get no Awake, unlike Unity, which calls Awake on
            // the clone and remaps references inside the copied hierarchy to the new objects.
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    copy.Attach(component.Copy());
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Destroys at once and only GameObjects (a component fails the cast), unlike Unity, which
        /// accepts components and destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gone = (GameObject)obj;
            gone.destroyed = true;
            GameObject.all.RemoveAll(o => o.Root().destroyed);
        }

        // The components of type T on the active objects of the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject o in GameObject.all)
            {
                if (o.activeInHierarchy)
                {
                    found.AddRange(o.components.FindAll(c => c is T).ConvertAll(c => (T)(Object)c));
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        // Stand-in: a prefab is an object kept out of the scene; only its copies take part.
        public bool isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null ? !isPrefab && !destroyed : transform.parent.gameObject.activeInHierarchy);

        internal GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable runs.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            // Awake runs even on an inactive object, unlike Unity, which waits until the object is
            // active.
            Engine.Call(component, "Awake");
            return component;
        }

        public static GameObject Find(string name) => all.Find(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parent_transform;
        /// <summary>
        /// A world position with no link to the parent: moving a parent leaves its children in
        /// place, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parent_transform;
            set
            {
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
            return new Coroutine();
        }
    }

    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        static bool held, was_held;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// The button argument is ignored, so every button reads the one mouse state, unlike Unity,
        /// which tracks each button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => held && !was_held;
        public static bool GetMouseButtonUp(int button) => !held && was_held;

        // Stand-in: the mouse moves to a screen position (pixels from the bottom left) with its
        // button held or not; the change is seen in the next frame.
        public static void SetMouse(Vector3 position, bool button_held)
        {
            mousePosition = position;
            held = button_held;
        }

        internal static void EndFrame()
        {
            was_held = held;
        }
    }

    // Stand-in: what Unity's player loop does, one frame at a time, on game time.
    public static class Engine
    {
        public const float frame_time = 1f / 60;
        // What a player would see or hear that leaves no state behind: animation triggers, sounds
        // and pushes, in the order they came.
        public static List<string> log = new List<string>();
        internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(MonoBehaviour owner, IEnumerator routine, float time)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static float fixed_time_left;

        public static void Reset()
        {
            GameObject.all.Clear();
            log.Clear();
            invokes.Clear();
            routines.Clear();
            touching.Clear();
            Time.time = fixed_time_left = 0;
            Input.SetMouse(new Vector3(0, 0), false);
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds; Time.time + frame_time / 2 < end;)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            for (fixed_time_left += frame_time; fixed_time_left >= Time.fixedDeltaTime; fixed_time_left -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            Time.time += frame_time;
            Time.deltaTime = frame_time;
            Each("Update");
            foreach (var invoke in invokes.FindAll(i => i.time <= Time.time))
            {
                invokes.Remove(invoke);
                if (!invoke.owner.gameObject.destroyed)
                {
                    Call(invoke.owner, invoke.method);
                }
            }
            foreach (var routine in routines.FindAll(r => r.time <= Time.time))
            {
                routines.Remove(routine);
                if (routine.owner.gameObject.activeInHierarchy)
                {
                    Resume(routine.owner, routine.routine);
                }
            }
            Input.EndFrame();
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method);
                }
            }
        }

        internal static void Call(object target, string method, params object[] arguments)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, arguments);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Anything yielded other than WaitForSeconds, null included, counts as no wait, so
                // a routine can resume in the same frame it yielded, unlike Unity, which waits at
                // least a frame for null.
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }
    }
}
