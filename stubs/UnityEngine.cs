// Stand-in for the Unity engine (UnityEngine), the host of the game's scripts, which is not on this
// machine. It draws nothing and simulates no physics: it keeps the objects, calls the scripts'
// messages by name and does the plain thing each member says, so the scripts build and run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, Quaternion.identity);

        // Copies the object with its components and children, places it, then wakes the copies.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy();
            copy.transform.position = position;
            copy.m_Active = true;
            copy.Wake();
            return copy;
        }

        // At once when t is 0, else when t seconds of game time have passed.
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                Engine.s_Due.Add((Engine.s_Time + t, obj));
            }
            else
            {
                obj?.DestroyNow();
            }
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();

        internal virtual void DestroyNow() { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.s_Objects.Add(this);
        }

        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        // Active itself and under active parents.
        internal bool IsActive => m_Active && (transform.parent == null || transform.parent.gameObject.IsActive);

        public void SetActive(bool value)
        {
            bool wasActive = IsActive;
            m_Active = value;
            if (!wasActive && IsActive)
            {
                Wake();
            }
        }

        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

        // Awake and OnEnable run at once on an active object, else when it is first activated.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            m_Components.Add(component);
            if (component is MonoBehaviour behaviour && IsActive)
            {
                behaviour.Enable();
            }
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in m_Components.OfType<MonoBehaviour>().ToArray())
            {
                received |= behaviour.Call(methodName, value);
            }
            if (!received)
            {
                Engine.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        // Awake (the first time) then OnEnable on each behaviour here and on the active children.
        internal void Wake()
        {
            foreach (MonoBehaviour behaviour in m_Components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Enable();
            }
            foreach (Transform child in transform.m_Children.ToArray())
            {
                if (child.gameObject.m_Active)
                {
                    child.gameObject.Wake();
                }
            }
        }

        // A copy of this object, its components field by field, and its children.
        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, m_Active = m_Active };
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in m_Components.Skip(1))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(clone, field.GetValue(component));
                    }
                }
                clone.gameObject = copy;
                copy.m_Components.Add(clone);
            }
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.Copy().transform.parent = copy.transform;
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            m_Active = false;
            Engine.s_Objects.Remove(this);
            foreach (Transform child in transform.m_Children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Its own object first, then the children, depth first.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).GetComponentInChildren<T>();
            }
            return found;
        }

        internal override void DestroyNow() => gameObject.m_Components.Remove(this);
    }

    // The engine finds its messages by name, public or private.
    public class MonoBehaviour : Component
    {
        bool m_Awoken;
        internal bool m_Started;

        internal void Enable()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        // Calls the message when this behaviour has it; tells whether it has.
        internal bool Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return method != null;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        Transform m_Parent;

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public int childCount => m_Children.Count;

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                m_Parent?.m_Children.Remove(this);
                m_Parent = value;
                value?.m_Children.Add(this);
            }
        }

        public Transform GetChild(int index) => m_Children[index];
    }

    public class ScriptableObject : Object { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color gray => new Color { r = 0.5f, g = 0.5f, b = 0.5f, a = 1 };
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class BoxCollider2D : Component { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale;
    }

    // The contact that 2D physics would report: the other object.
    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Camera : Component
    {
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(camera => camera.tag == "MainCamera");

        // Orthographic, one world unit per screen pixel, screen (0, 0) at the camera, along +z.
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = transform.position + new Vector3(position.x, position.y, 0), direction = new Vector3(0, 0, 1) };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
    }

    // A 3D box centred on its object's position and sized by its scale.
    public class BoxCollider : Component { }

    public static class Physics
    {
        // The nearest box of an active object that the ray enters, the point where it enters and
        // that face's outward normal.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            float[] origin = Axes(ray.origin), direction = Axes(ray.direction);
            foreach (BoxCollider box in Engine.Active<BoxCollider>())
            {
                float[] centre = Axes(box.transform.position), size = Axes(box.transform.localScale);
                float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
                int face = 0;
                // Where the ray crosses each pair of faces; along a face, that is infinite.
                for (int i = 0; i < 3; i++)
                {
                    float a = (centre[i] - Math.Abs(size[i]) / 2 - origin[i]) / direction[i];
                    float b = (centre[i] + Math.Abs(size[i]) / 2 - origin[i]) / direction[i];
                    if (Math.Min(a, b) > enter)
                    {
                        enter = Math.Min(a, b);
                        face = i;
                    }
                    leave = Math.Min(leave, Math.Max(a, b));
                }
                if (enter >= 0 && enter <= leave && enter < nearest)
                {
                    nearest = enter;
                    float[] normal = new float[3];
                    normal[face] = -Math.Sign(direction[face]);
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * enter, normal = new Vector3(normal[0], normal[1], normal[2]) };
                }
            }
            return nearest < float.PositiveInfinity;
        }

        static float[] Axes(Vector3 v) => new[] { v.x, v.y, v.z };
    }

    public enum KeyCode
    {
        LeftArrow,
        RightArrow,
        UpArrow
    }

    public static class Input
    {
        // Set by the host: the keys held, this frame's mouse clicks and buttons, the mouse position.
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);

        public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);

        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // There is no browser here.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    // The host's part: the objects of the loaded scene and the frame loop.
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<(float time, Object obj)> s_Due = new List<(float, Object)>();
        internal static float s_Time;

        // One frame: Start (once) then Update on each active behaviour, then the destroys that have
        // fallen due; this frame's clicks and buttons are cleared.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            s_Time += deltaTime;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().ToArray())
            {
                if (!behaviour.m_Started)
                {
                    behaviour.m_Started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            var due = s_Due.Where(entry => entry.time <= s_Time).ToArray();
            s_Due.RemoveAll(entry => entry.time <= s_Time);
            foreach (var entry in due)
            {
                entry.obj?.DestroyNow();
            }
            Input.mouseButtonsDown.Clear();
            Input.buttonsDown.Clear();
        }

        internal static IEnumerable<T> Active<T>() => s_Objects.Where(go => go.IsActive).SelectMany(go => go.m_Components.OfType<T>());

        internal static void LogError(string message) => Console.WriteLine("Error: " + message);
    }
}
