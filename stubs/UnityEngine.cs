// Stand-in for the Unity engine (UnityEngine), which no registry serves: only the members that the
// game's scripts call, plus EngineHost, the entry through which the host (example/) registers the
// scenes and plays frames. There is no renderer, physics or sound here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661 // == only adds Unity's rule that a destroyed object is null

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || Gone(a) && Gone(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        static bool Gone(Object obj)
        {
            return obj is null || obj.destroyed;
        }

        /// <summary>
        /// Destroying a component here only marks it: it stays in its GameObject's list, so
        /// FindObjectsOfType and GetComponent still return it, unlike Unity, which removes it.
        /// </summary>
        internal virtual void Kill()
        {
            destroyed = true;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj, float t)
        {
            EngineHost.Timers.Add(new EngineHost.Timer { Target = obj, Left = t });
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Components on inactive GameObjects are included in this stub, unlike Unity's
            // FindObjectsOfType, which skips them.
            return EngineHost.Components().OfType<T>().ToArray();
        }

        /// <summary>
        /// Copies a GameObject with its children and components; references inside the copy point
        /// at the copy, the rest stay as they are.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            source.CopyTo(copies);
            Vector3 shift = position - source.transform.position;
            foreach (Object copy in copies.Values)
            {
                Relink(copy, copies);
                if (copy is Transform moved)
                {
                    moved.position = moved.position + shift;
                }
                if (copy is MonoBehaviour script)
                {
                    script.started = false;
                }
                if (copy is GameObject created)
                {
                    EngineHost.Objects.Add(created);
                }
            }
            GameObject root = (GameObject)copies[source];
            root.transform.parent = null;
            root.transform.rotation = rotation;
            foreach (Object copy in copies.Values.ToList())
            {
                // Awake is called on every copy, active or not, unlike Unity, which holds Awake
                // back until an inactive object is activated.
                EngineHost.Call(copy, "Awake");
            }
            return root;
        }

        static void Relink(Object copy, Dictionary<Object, Object> copies)
        {
            for (Type type = copy.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(copy);
                    if (value is IList list)
                    {
                        IList relinked = list is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(list.GetType());
                        for (int i = 0; i < list.Count; i++)
                        {
                            object item = Relinked(list[i], copies);
                            if (list is Array)
                            {
                                relinked[i] = item;
                            }
                            else
                            {
                                relinked.Add(item);
                            }
                        }
                        field.SetValue(copy, relinked);
                    }
                    else
                    {
                        field.SetValue(copy, Relinked(value, copies));
                    }
                }
            }
        }

        static object Relinked(object value, Dictionary<Object, Object> copies)
        {
            return value is Object obj && copies.TryGetValue(obj, out Object copy) ? copy : value;
        }
    }

    public class GameObject : Object
    {
        public string name;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.Objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; unlike Unity, no OnEnable or OnDisable is called.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (!EngineHost.Loading)
            {
                EngineHost.Call(component, "Awake");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal override void Kill()
        {
            base.Kill();
            EngineHost.Objects.Remove(this);
            transform.parent = null;
            foreach (Component component in components)
            {
                component.Kill();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Kill();
            }
        }

        internal void CopyTo(Dictionary<Object, Object> copies)
        {
            copies[this] = Clone();
            foreach (Component component in components)
            {
                copies[component] = component.Clone();
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyTo(copies);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Each transform stores its own world position, so moving a parent doesn't move its
        /// children here, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.Timers.Add(new EngineHost.Timer { Target = this, Method = methodName, Left = time, Rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            foreach (EngineHost.Timer timer in EngineHost.Timers)
            {
                timer.Done |= timer.Target == this && timer.Method == methodName;
            }
        }
    }

    public class Animation : Component
    {
        /// <summary>The clip last played: there is nothing to draw it.</summary>
        public string playing;

        public void Play(string animation)
        {
            playing = animation;
        }
    }

    public class AudioSource : Component
    {
        public bool mute;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        Quaternion(double x, double y, double z, double w)
        {
            this.x = (float)x;
            this.y = (float)y;
            this.z = (float)z;
            this.w = (float)w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        /// <summary>Turns about the vertical axis, then tilts up or down, to face forward.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude == 0)
            {
                return identity;
            }
            double yaw = Math.Atan2(forward.x, forward.z) / 2;
            double pitch = Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
            return new Quaternion(Math.Cos(yaw) * Math.Sin(pitch), Math.Sin(yaw) * Math.Cos(pitch), -Math.Sin(yaw) * Math.Sin(pitch), Math.Cos(yaw) * Math.Cos(pitch));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            double angle = Math.Acos(Math.Min(Math.Abs(dot), 1));
            double sine = Math.Sin(angle);
            double wa = sine < 1e-6 ? 1 - t : Math.Sin((1 - t) * angle) / sine;
            double wb = (sine < 1e-6 ? t : Math.Sin(t * angle) / sine) * (dot < 0 ? -1 : 1);
            return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        /// <summary>The frame's seconds times timeScale.</summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale = 1;
    }

    /// <summary>Kept for the run: a new EngineHost.Start is a new run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory, unlike Unity, which keeps PlayerPrefs on disk between
        /// sessions.
        /// </summary>
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            values.TryGetValue(key, out int value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            EngineHost.NextLevel = index;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open (no browser here): " + url);
        }

        public static void Quit()
        {
            // In this stub Quit only sets a flag, which Program's loop checks; in a Unity build,
            // Quit closes the player.
            EngineHost.QuitCalled = true;
        }
    }

    /// <summary>
    /// The host's side of the engine: it registers the scenes by build index and plays frames.
    /// In a frame, Start runs once for each script new to play, then Update for each script
    /// active in hierarchy, then the Invoke and Destroy timers, then a scene load asked for.
    /// </summary>
    public static class EngineHost
    {
        internal class Timer
        {
            public Object Target;
            public string Method;
            public float Left, Rate;
            public bool Done;
        }

        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<Timer> Timers = new List<Timer>();
        internal static bool Loading;
        internal static int NextLevel = -1;
        static Dictionary<int, Action> scenes;

        public static bool QuitCalled { get; internal set; }

        /// <summary>Starts a new run: empty PlayerPrefs, time scale 1, and the first scene loaded.</summary>
        public static void Start(Dictionary<int, Action> buildScenes, int first)
        {
            scenes = buildScenes;
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            QuitCalled = false;
            Load(first);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            List<MonoBehaviour> scripts = Components().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (Playing(script) && !script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (Playing(script))
                {
                    Call(script, "Update");
                }
            }
            foreach (Timer timer in Timers.ToArray())
            {
                timer.Done |= timer.Target == null;
                if (timer.Done || (timer.Left -= Time.deltaTime) > 0)
                {
                    continue;
                }
                timer.Left += timer.Rate;
                timer.Done = timer.Rate <= 0;
                if (timer.Method == null)
                {
                    timer.Target.Kill();
                }
                else
                {
                    Call(timer.Target, timer.Method);
                }
            }
            Timers.RemoveAll(timer => timer.Done);
            if (NextLevel >= 0)
            {
                Load(NextLevel);
            }
        }

        static bool Playing(MonoBehaviour script)
        {
            return script != null && script.gameObject.activeInHierarchy;
        }

        static void Load(int index)
        {
            foreach (GameObject obj in Objects.ToArray())
            {
                obj.Kill();
            }
            Timers.Clear();
            NextLevel = -1;
            Application.loadedLevel = index;
            Loading = true;
            scenes[index]();
            Loading = false;
            foreach (Component component in Components().ToList())
            {
                Call(component, "Awake");
            }
        }

        internal static IEnumerable<Component> Components()
        {
            return Objects.SelectMany(obj => obj.components);
        }

        internal static void Call(Object target, string method)
        {
            MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace UnityEngine.Rendering
{
    // WaterQuality imports this namespace and calls nothing in it.
    static class Unused
    {
    }
}
