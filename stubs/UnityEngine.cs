// Plain stand-in for the Unity engine, which hosts the game's scripts and can't be had here.
// It holds the members that the game calls and the little that a host needs to play the engine's
// part (Unity's own names where Unity has one, else the Host class at the end). It draws, plays and
// simulates nothing: the host delivers clicks, keys, triggers and collisions itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool IsDestroyed()
        {
            return destroyed;
        }

        // A destroyed object tests false, as in "if (!target)".
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.IsDestroyed();
        }

        // The clone, its children and components (fields copied) join the scene and wake at once.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, since the argument is cast to one; Unity's
            // Instantiate also takes a component and copies that component's object.
            GameObject clone = ((GameObject)original).Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (GameObject go in clone.Tree())
            {
                // Awake runs on every cloned object, active or not; Unity wakes an inactive object
                // only when it is first activated.
                go.Awake();
            }
            return clone;
        }

        public static void Destroy(Object obj, float t)
        {
            // Only a GameObject can be destroyed here, because of the cast, so destroying a
            // component fails; Unity removes just that component.
            Host.Schedule(null, t, delegate { ((GameObject)obj).Remove(); });
        }

        /// <summary>
        /// The object leaves the scene at once, whereas Unity puts off every destruction to the end
        /// of the current frame.
        /// </summary>
        public static void DestroyObject(Object obj)
        {
            ((GameObject)obj).Remove();
        }

        // The first behaviour of that type on an active object of the scene.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.objects)
            {
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && go.activeInHierarchy)
                    {
                        return c;
                    }
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            // The Transform is not added to the components list, so GetComponent<Transform>()
            // gives null in this stub, unlike Unity, which returns the object's Transform.
            Host.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable runs, and an object activated for
            // the first time gets no Awake, as it would in Unity.
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Calls the named method, private or not, with the value if it takes one, on each behaviour.
        public void SendMessage(string methodName, object value = null)
        {
            // A missing receiver goes unnoticed, whereas Unity's SendMessage by default logs an
            // error when no behaviour has the method.
            foreach (Component c in components.ToArray())
            {
                Host.Call(c, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Host.objects.Find(delegate (GameObject go) { return go.name == name && go.activeInHierarchy; });
        }

        public static GameObject FindWithTag(string tag)
        {
            return Host.objects.Find(delegate (GameObject go) { return go.tag == tag && go.activeInHierarchy; });
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.SetParent(parent);
            foreach (Component c in components)
            {
                copy.components.Add(c.CopyTo(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }

        internal List<GameObject> Tree()
        {
            List<GameObject> tree = new List<GameObject> { this };
            foreach (Transform child in transform.children)
            {
                tree.AddRange(child.gameObject.Tree());
            }
            return tree;
        }

        internal void Awake()
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken)
                {
                    b.awoken = true;
                    Host.Call(b, "Awake", null);
                }
            }
        }

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Remove();
            }
            destroyed = true;
            Host.objects.Remove(this);
            transform.SetParent(null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal override bool IsDestroyed()
        {
            return gameObject.destroyed;
        }

        internal Component CopyTo(GameObject go)
        {
            // The copy is shallow, so fields that point at the original's own children or
            // components still point at them; Unity's Instantiate repoints such references at the
            // copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = go;
            return copy;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Resume(gameObject, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Host.Schedule(gameObject, time, delegate { Host.Call(this, methodName, null); });
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // World positions only: a child does not move with its parent.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string childName)
        {
            return children.Find(delegate (Transform t) { return t.gameObject.name == childName; });
        }

        public void DetachChildren()
        {
            foreach (Transform child in children)
            {
                child.parent = null;
            }
            children.Clear();
        }

        // Turns forward (+z) toward the target: yaw about y, then pitch about x, no roll.
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.x == 0 && d.y == 0 && d.z == 0)
            {
                return;
            }
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return From(Numerics.Vector3.Lerp(a.ToNumerics(), b.ToNumerics(), Mathf.Clamp01(t)));
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return From(a.ToNumerics() - b.ToNumerics());
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return From(a.ToNumerics() * d);
        }

        internal Numerics.Vector3 ToNumerics()
        {
            return new Numerics.Vector3(x, y, z);
        }

        internal static Vector3 From(Numerics.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public override string ToString()
        {
            return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    // Unity's order: a rotation by Euler(x, y, z) turns about z, then x, then y.
    public struct Quaternion
    {
        Numerics.Quaternion q;

        public static Quaternion Euler(float x, float y, float z)
        {
            const float rad = (float)(Math.PI / 180);
            return new Quaternion { q = Numerics.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return Vector3.From(Numerics.Vector3.Transform(point.ToNumerics(), rotation.q));
        }

        // Degrees in 0..360, as Unity gives them.
        internal Vector3 eulerAngles
        {
            get
            {
                double x = Math.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
                double y = Math.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
                double z = Math.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        static float Degrees(double radians)
        {
            return (float)((radians * 180 / Math.PI % 360 + 360) % 360);
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        // Takes the short way round 360.
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            if (delta > 180)
            {
                delta -= 360;
            }
            return a + delta * Clamp01(t);
        }

        internal static float Clamp01(float t)
        {
            return Math.Clamp(t, 0f, 1f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width
        {
            // The screen size is fixed at 1280 by 720, whereas Unity gives the size of the actual
            // screen or window.
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    // Nothing is drawn, so a rectangle and a colour keep no values.
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public struct Color
    {
        public Color(float r, float g, float b, float a)
        {
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // Nothing is drawn: the text is kept for the host, for the frame it was drawn in.
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Host.Labels.Add(text);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    /// <summary>
    /// Only two keys exist here, whereas Unity's KeyCode lists every key.
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape,
    }

    public static class Input
    {
        // True on the frame the key goes down: held in this frame and not in the one before.
        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == Host.heldKey && key != Host.lastKey;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        // Takes effect once the frame or click that asks for it is over.
        public static void LoadLevel(string name)
        {
            Console.WriteLine("LoadLevel " + name);
            Host.pendingLoad = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Host.sceneNames[index]);
        }

        public static void OpenURL(string url)
        {
            // The address is only printed; Unity opens it.
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            // Quit only prints and sets Quitting, which ends the example's input loop, whereas
            // Unity shuts the player down.
            Console.WriteLine("Quit");
            Host.Quitting = true;
        }
    }

    // The host side of this stand-in: the scene list, the frame loop and what a player does.
    public static class Host
    {
        class Timer
        {
            public GameObject owner;
            public double at;
            public Action run;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<string> sceneNames = new List<string>();
        static List<Action> builders = new List<Action>();
        static List<Action> afterAwake = new List<Action>();
        static List<Timer> timers = new List<Timer>();
        static double time;
        internal static string pendingLoad;
        internal static KeyCode heldKey;
        internal static KeyCode lastKey;

        // What GUI.Label drew in the last frame.
        public static readonly List<string> Labels = new List<string>();
        public static bool Quitting { get; internal set; }

        public static IDictionary<string, int> Prefs
        {
            get { return PlayerPrefs.values; }
        }

        // Build index in the order of registration. awoken, if given, runs once Awake is over,
        // for what the inspector would point at an object that Awake makes.
        public static void Register(string sceneName, Action build, Action awoken)
        {
            sceneNames.Add(sceneName);
            builders.Add(build);
            afterAwake.Add(awoken);
        }

        // Drops the current scene, builds the new one and wakes it; Start comes with its first frame.
        public static void Load(string sceneName)
        {
            int index = sceneNames.IndexOf(sceneName);
            if (index < 0)
            {
                Console.WriteLine("Scene " + sceneName + " is not in the build");
                return;
            }
            foreach (GameObject go in objects)
            {
                // Objects of the old scene are only marked destroyed: OnDestroy, which Unity calls
                // on a scene change, is not called here.
                go.destroyed = true;
            }
            objects.Clear();
            timers.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = sceneName;
            builders[index]();
            // Every object of the new scene is woken, inactive ones too, whereas Unity skips Awake
            // on objects that start inactive.
            foreach (GameObject go in objects.ToArray())
            {
                go.Awake();
            }
            if (afterAwake[index] != null)
            {
                afterAwake[index]();
            }
        }

        // Takes an object and its children out of the scene, as a prefab that Instantiate copies.
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in go.Tree())
            {
                objects.Remove(g);
            }
            return go;
        }

        public static List<GameObject> Roots()
        {
            return objects.FindAll(delegate (GameObject go) { return go.transform.parent == null; });
        }

        // Held for the next frame only.
        public static void HoldKey(KeyCode key)
        {
            heldKey = key;
        }

        public static void Step(float deltaTime)
        {
            LoadPending();
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Labels.Clear();
            Each("Start");
            Each("Update");
            foreach (Timer t in timers.ToArray())
            {
                if (t.owner != null && t.owner.destroyed)
                {
                    timers.Remove(t);
                }
                else if (time >= t.at && (t.owner == null || t.owner.activeInHierarchy))
                {
                    timers.Remove(t);
                    t.run();
                }
            }
            Each("LateUpdate");
            Each("OnGUI");
            lastKey = heldKey;
            heldKey = KeyCode.None;
            LoadPending();
        }

        static void LoadPending()
        {
            if (pendingLoad != null)
            {
                string sceneName = pendingLoad;
                pendingLoad = null;
                Load(sceneName);
            }
        }

        // On the behaviours of active objects; Start once, before the first of the others.
        static void Each(string method)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null || go.destroyed || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (method == "Start")
                    {
                        if (b.started)
                        {
                            continue;
                        }
                        b.started = true;
                    }
                    else if (!b.started)
                    {
                        continue;
                    }
                    Call(b, method, null);
                }
            }
        }

        internal static void Schedule(GameObject owner, float delay, Action run)
        {
            timers.Add(new Timer { owner = owner, at = time + delay, run = run });
        }

        // Runs a coroutine up to its next yield; a WaitForSeconds puts off the rest.
        internal static void Resume(GameObject owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Schedule(owner, wait != null ? wait.seconds : 0, delegate { Resume(owner, routine); });
            }
        }

        internal static void Call(object target, string method, object arg)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }
}
