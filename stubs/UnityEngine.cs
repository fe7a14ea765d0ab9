// Stand-in for the Unity engine, not the real thing: only the members that src/ calls, doing their
// work in the simplest way, plus the host's side that the example and the tests drive (Host.Frame,
// Input.Press and Release, the mouse position, reading back an Animator). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public class SpaceAttribute : Attribute { }

    public enum KeyCode { A, D, S, W, Mouse0 }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 towards = target - current;
            float distance = towards.magnitude;
            return distance <= maxDistanceDelta ? target : current + towards * (maxDistanceDelta / distance);
        }
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
    public static class Time { public static float deltaTime { get; internal set; } }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    // No renderer: the gizmos only let power.cs run.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new(), down = new();
        // Host side: set by whoever moves the mouse, in pixels from the screen's bottom-left corner.
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        // Host side: a key, or the mouse button as KeyCode.Mouse0, goes down or up before the next frame.
        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) => held.Remove(key);
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { held.Clear(); down.Clear(); mousePosition = Vector3.zero; }
    }

    public class Object
    {
        // A new object with copies of the original's components and children; a field that points
        // inside the original points at the copy's counterpart.
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = ((original as GameObject) ?? (original as Component).gameObject).Copy(copies);
            foreach (Component c in copies.Values.OfType<Component>())
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object counterpart))
                        f.SetValue(c, counterpart);
            if (parent != null)
                copy.transform.SetParent(parent, false);
            return (T)copies[original];
        }

        /// <summary>
        /// Destruction happens at once here, with OnDisable but no OnDestroy; Unity defers it to
        /// the end of the current update loop and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                gameObject.Remove();
            else
                ((Component)obj).Remove();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new();
        internal readonly List<Component> components = new();
        public string name, tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Put(new Transform());
            scene.Add(this);
        }

        /// <summary>
        /// The name is matched whole here; Unity also reads a name containing '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Only OnEnable is sent here, and this stub never sends Awake; Unity calls Awake on a
            // new script before OnEnable.
            T component = Put(new T());
            if (component is Behaviour && activeInHierarchy)
                component.Send("OnEnable");
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Notify(value ? "OnEnable" : "OnDisable");
        }

        T Put<T>(T component) where T : Component
        {
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
                t.parentNode = null;
                t.children = new List<Transform>();
            }
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // To the enabled behaviours of this object and of its active children.
        void Notify(string message)
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
                if (b.enabled)
                    b.Send(message);
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf)
                    child.gameObject.Notify(message);
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this] = copy;
            foreach (Component c in components)
                copies[c] = copy.Put(c.Clone());
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copies).transform.SetParent(copy.transform, false);
            return copy;
        }

        internal void Remove()
        {
            if (activeInHierarchy)
                Notify("OnDisable");
            transform.parentNode?.children.Remove(transform);
            Drop();
        }

        // Out of the scene with its children, as a prefab is.
        internal void Drop()
        {
            scene.Remove(this);
            foreach (Transform child in transform.children)
                child.gameObject.Drop();
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone()
        {
            var copy = (Component)MemberwiseClone();
            copy.started = false;
            return copy;
        }

        internal void Remove()
        {
            if (this is Behaviour b && b.enabled && gameObject.activeInHierarchy)
                Send("OnDisable");
            gameObject.components.Remove(this);
        }

        // Calls a message such as Start or OnTriggerEnter2D by name, as Unity does.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (gameObject.activeInHierarchy)
                    Send(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy && GameObject.scene.Contains(gameObject) && gameObject.components.Contains(this);
    }

    public class MonoBehaviour : Behaviour { }

    // Position in world space is the parent's position plus the local offset; parents' rotation and
    // scale are not applied.
    public class Transform : Component
    {
        internal Transform parentNode;
        internal List<Transform> children = new();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        public Transform parent { get => parentNode; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentNode == null ? localPosition : parentNode.position + localPosition;
            set => localPosition = parentNode == null ? value : value - parentNode.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentNode?.children.Remove(this);
            parentNode = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }
    }

    public class RectTransform : Transform { }

    // No gravity and no collision response: each physics step moves a body by velocity x deltaTime,
    // then its horizontal velocity is spent, as the ground would.
    public class Rigidbody2D : Component
    {
        public float mass = 1, gravityScale = 1;
        public Vector2 velocity;
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
        /// <summary>
        /// Moves the body at once here; Unity applies MovePosition during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new();
        // Host side: the state last played.
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Collider2D : Behaviour { public bool isTrigger; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public static class Physics2D
    {
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new();

        internal static List<CircleCollider2D> Colliders() => GameObject.scene.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();

        /// <summary>
        /// Radii are used as set here; Unity scales a circle collider's radius by its transform's
        /// scale, so a rescaled object keeps its collider size in this stub.
        /// </summary>
        static bool Meet(Vector2 a, float radiusA, Vector2 b, float radiusB) => (a - b).magnitude <= radiusA + radiusB;

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c => Meet(c.transform.position, c.radius, point, radius)).ToArray();

        internal static void Step()
        {
            foreach (Rigidbody2D body in GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                body.position += body.velocity * Time.deltaTime;
                body.velocity.x = 0;
            }
            List<CircleCollider2D> colliders = Colliders();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger)
                        && Meet(colliders[i].transform.position, colliders[i].radius, colliders[j].transform.position, colliders[j].radius))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Except(touching))
                Tell("OnTriggerEnter2D", a, b);
            foreach (var (a, b) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
                Tell("OnTriggerExit2D", a, b);
            touching = now;
        }

        // The scripts on each of the two objects hear of the other collider.
        static void Tell(string message, Collider2D a, Collider2D b)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                m.Send(message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                m.Send(message, a);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        // Orthographic: a 1920 x 1080 screen, 100 pixels a unit, its centre on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x - 960) / 100, (position.y - 540) / 100, position.z);
    }

    public class Canvas : Behaviour { public Camera worldCamera; }

    public static class RectTransformUtility
    {
        // The screen point onto the rectangle's plane: through the camera, or as it is without one.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            worldPoint.z = rect.position.z;
            // Always true here; Unity returns false when the screen point's ray does not meet the
            // rectangle's plane.
            return true;
        }
    }

    public class Gradient { }
    public class Shader
    {
        public string name;
        /// <summary>
        /// Any name gives a shader here; Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }
    public class Material
    {
        public Shader shader;
        public Material(Shader shader) => this.shader = shader;
    }

    // Keeps the line's points; nothing is drawn.
    public class LineRenderer : Component
    {
        Vector3[] points = { };
        public float startWidth, endWidth;
        public Gradient colorGradient;
        public bool useWorldSpace;
        public Material material;
        public string sortingLayerName;
        public int sortingOrder;
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }

    // The host's side: what the engine itself does each frame.
    public static class Host
    {
        public static void Clear()
        {
            GameObject.scene.Clear();
            Input.Clear();
            SceneManager.next = null;
        }

        // Takes an object out of the scene to serve as a prefab.
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.Drop();
            return gameObject;
        }

        // Start once before the first Update, Update, the physics step with its triggers, LateUpdate,
        // and last a scene load that was asked for.
        public static void Frame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Send("Start");
                }
            Each("Update");
            // One physics step a frame, after Update, using the frame's deltaTime; Unity steps
            // physics at a fixed timestep, zero or more times a frame, before Update.
            Physics2D.Step();
            Each("LateUpdate");
            Input.EndFrame();
            if (SceneManager.next is int index)
            {
                SceneManager.next = null;
                foreach (GameObject g in GameObject.scene.Where(g => g.transform.parent == null).ToList())
                    g.Remove();
                SceneManager.scenes[index]();
            }
        }

        static List<MonoBehaviour> Behaviours() => GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled)
                    b.Send(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host side: scenes are code here; scene i is built by scenes[i].
        public static readonly List<Action> scenes = new();
        internal static int? next;
        // At the end of the frame every object is destroyed and the scene is built again.
        public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;
    }
}

namespace UnityEngine.EventSystems
{
    // The EventSystem that would deliver these is not rebuilt: the host calls the handlers.
    public class PointerEventData { public Vector2 position; }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
