// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform, RectTransform, Behaviour,
// MonoBehaviour) and its static services (Application, Debug, Input, Time, Screen, QualitySettings, PlayerPrefs, Resources, Physics).
// GameObject/Component/Transform keep a real hierarchy; the rest only lets the scripts run: there is no scene, renderer or frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextId;
        private readonly int m_Id = ++s_NextId;
        internal bool m_Destroyed;
        public virtual string name { get; set; }
        public int GetInstanceID() => m_Id;
        public override string ToString() => name;
        public override int GetHashCode() => m_Id;
        public override bool Equals(object o) => o is Object x ? x == this : o == null && m_Destroyed;
        private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;
        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) && !Alive(b)) return ReferenceEquals(a, null) || ReferenceEquals(b, null) || ReferenceEquals(a, b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        public static void Destroy(Object obj) => DestroyImmediate(obj);
        /// <summary>
        /// The delay t is ignored and the object is destroyed at once. Unity waits t seconds, and
        /// even plain Destroy is deferred to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj, float t) => DestroyImmediate(obj);
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!Alive(obj)) return;
            // No OnDisable or OnDestroy message reaches any MonoBehaviour here. Unity sends both
            // when it destroys an enabled behaviour on an active object.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) { c.gameObject?.m_Components.Remove(c); c.m_Destroyed = true; }
            else obj.m_Destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var r = (T)Clone(original, parent, false);
            var t = r is GameObject g ? g.transform : (r as Component)?.transform;
            if (t != null) t.SetPositionAndRotation(position, rotation);
            return r;
        }
        public static Object Instantiate(Object original) => Clone(original, null, false);

        private static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) { var c = go.CloneTree(); c.transform.SetParent(parent, worldPositionStays); c.name = go.name + "(Clone)"; return c; }
            if (original is Component comp)
            {
                var c = comp.gameObject.CloneTree(); c.transform.SetParent(parent, worldPositionStays); c.name = comp.gameObject.name + "(Clone)";
                return c.m_Components[comp.gameObject.m_Components.IndexOf(comp)];
            }
            var o = (Object)original.MemberwiseClone(); o.name = original.name + "(Clone)"; return o;
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }


    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_All = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        private bool m_Active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(t);
            foreach (var c in components) if (c != typeof(RectTransform) && c != typeof(Transform)) AddComponent(c);
            s_All.Add(this);
        }
        public Transform transform => (Transform)m_Components[0];
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            // OnEnable and OnDisable go only to this object's own MonoBehaviours, even disabled
            // ones, and never to its children. Unity reaches every enabled behaviour in the
            // hierarchy whose active state changes.
            foreach (var b in m_Components.OfType<MonoBehaviour>().ToList()) b.SendLifecycle(value ? "OnEnable" : "OnDisable");
        }

        private T Attach<T>(T c) where T : Component { c.m_GameObject = this; m_Components.Add(c); return c; }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                var rt = new RectTransform(); rt.CopyFrom(transform); m_Components[0] = rt; rt.m_GameObject = this; return rt;
            }
            // RequireComponent is never consulted, so required components are not added. Unity
            // adds them first.
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour mb && activeInHierarchy) { mb.SendLifecycle("Awake"); mb.SendLifecycle("OnEnable"); }
            return c;
        }
        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => m_Components.FirstOrDefault(c => c.GetType().Name == type);
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.m_Components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>() { for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default; }
        public T[] GetComponentsInParent<T>() { var l = new List<T>(); for (var t = transform; t != null; t = t.parent) l.AddRange(t.gameObject.GetComponents<T>()); return l.ToArray(); }
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in transform.m_Children.ToList()) foreach (var g in ch.gameObject.Tree(includeInactive)) yield return g;
        }
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in m_Components.ToList()) c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, value == null ? null : new[] { value });
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/")) return s_All.Where(g => g.transform.parent == null && g.activeInHierarchy).Select(g => g.transform.Find(name.TrimStart('/')) ?? (g.name == name.TrimStart('/') ? g.transform : null)).FirstOrDefault(t => t != null)?.gameObject
                ?? s_All.FirstOrDefault(g => g.activeInHierarchy && g.transform.GetPath().EndsWith(name));
            return s_All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) => s_All.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => s_All.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer));
            g.GetComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
            g.AddComponent(type == PrimitiveType.Sphere ? typeof(SphereCollider) : type == PrimitiveType.Capsule ? typeof(CapsuleCollider) : typeof(BoxCollider));
            return g;
        }

        internal void DestroyTree()
        {
            foreach (var ch in transform.m_Children.ToList()) ch.gameObject.DestroyTree();
            transform.SetParent(null);
            foreach (var c in m_Components) c.m_Destroyed = true;
            m_Destroyed = true; s_All.Remove(this);
        }
        internal GameObject CloneTree()
        {
            var g = new GameObject(name) { tag = tag, layer = layer, m_Active = m_Active };
            g.m_Components.Clear();
            foreach (var c in m_Components)
            {
                // Each component of a clone is a shallow member copy, and no Awake or OnEnable is
                // sent. Unity copies serialized fields and runs Awake and OnEnable on active
                // clones.
                var n = (Component)c.ShallowCopy(); n.m_GameObject = g; g.m_Components.Add(n);
                if (n is Transform t) { t.m_Children = new List<Transform>(); t.m_Parent = null; }
            }
            foreach (var ch in transform.m_Children)
            {
                var cc = ch.gameObject.CloneTree(); cc.transform.SetParent(g.transform, false); cc.name = ch.gameObject.name;
            }
            return g;
        }
    }

    public enum PrimitiveType { Sphere, Capsule }
    public enum Space { World, Self }
    public enum SnapAxis { None = 0, X = 1, Y = 2, Z = 4, All = 7 }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject?.name; set { if (m_GameObject != null) m_GameObject.name = value; } }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string t) => m_GameObject.CompareTag(t);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => m_GameObject.GetComponentsInParent<T>();
        public void SendMessage(string methodName, object value = null) => m_GameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            // OnEnable and OnDisable are sent whether or not the GameObject is active. Unity sends
            // them only while it is active in the hierarchy.
            set { if (m_Enabled == value) return; m_Enabled = value; (this as MonoBehaviour)?.SendLifecycle(value ? "OnEnable" : "OnDisable"); }
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal IEnumerator Routine; }
    /// <summary>
    /// The duration is discarded. Nothing here waits on it, unlike Unity's coroutine scheduler.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction { public WaitForSeconds(float seconds) { } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // The host calls a behaviour's messages (Awake, OnEnable, Start, Update...); with no engine loop here, whoever plays the host calls them.
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal void SendLifecycle(string message)
            => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(this, null);
        /// <summary>
        /// The routine is only stored and is never advanced. Unity runs it up to its first yield at
        /// once and resumes it every frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { var c = new Coroutine { Routine = routine }; m_Coroutines.Add(c); return c; }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
        /// <summary>
        /// The method is called immediately and the delay is ignored. Unity calls it after time
        /// seconds.
        /// </summary>
        public void Invoke(string methodName, float time) => SendLifecycle(methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero, m_LocalScale = Vector3.one;
        private Quaternion m_LocalRotation = Quaternion.identity;
        internal void CopyFrom(Transform t)
        {
            m_Parent = t.m_Parent; m_Children = t.m_Children; m_LocalPosition = t.m_LocalPosition; m_LocalRotation = t.m_LocalRotation; m_LocalScale = t.m_LocalScale;
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(t)] = this;
            foreach (var c in m_Children) c.m_Parent = this;
        }

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];
        public IEnumerator GetEnumerator() => m_Children.ToList().GetEnumerator();
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            p?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }
        private static float Div(float a, float b) => b == 0 ? a : a / b;
        public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null) return;
            var l = m_Parent.m_Children; l.Remove(this); l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = part == ".." ? t.m_Parent : t?.m_Children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        internal string GetPath() => m_Parent == null ? gameObject.name : m_Parent.GetPath() + "/" + gameObject.name;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = Quaternion.Normalize(value); }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
        public Matrix4x4 localToWorldMatrix => (m_Parent == null ? Matrix4x4.identity : m_Parent.localToWorldMatrix) * Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;
        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.localToWorldMatrix.MultiplyPoint3x4(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value);
        }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 TransformVector(Vector3 v) => localToWorldMatrix.MultiplyVector(v);
        public Vector3 InverseTransformVector(Vector3 v) => worldToLocalMatrix.MultiplyVector(v);
        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : TransformDirection(t);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Translate(Vector3 t, Transform relativeTo) => position += relativeTo == null ? t : relativeTo.TransformDirection(t);
        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            var q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = localRotation * q; else rotation = rotation * Quaternion.Inverse(rotation) * q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis); position = point + q * (position - point); rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }
        public void LookAt(Transform target) => LookAt(target.position);
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin)); corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax)); corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
    }


}

namespace UnityEngine.SceneManagement
{
    using System.Linq;
    public struct Scene
    {
        public string name => "Main";
        public GameObject[] GetRootGameObjects() => GameObject.s_All.Where(g => g.transform.parent == null).ToArray();
    }
}

namespace UnityEngine
{

    public static class Application
    {
        /// <summary>
        /// This is fixed to false, so editor-only branches never run. In Unity it is true when
        /// running inside the editor.
        /// </summary>
        public static bool isEditor => false;
        public static string dataPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
        public static string persistentDataPath { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        public static string version { get; set; } = "debug";
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static event Func<bool> wantsToQuit;
        public static event Action quitting;
        public static event Action<string, string, LogType> logMessageReceived;
        /// <summary>
        /// The URL is only logged. Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        /// <summary>
        /// The process keeps running once quitting has fired, and the exit code is dropped. Unity
        /// closes the player.
        /// </summary>
        public static void Quit() { if (wantsToQuit == null || wantsToQuit.GetInvocationList().All(d => ((Func<bool>)d)())) quitting?.Invoke(); }
        public static void Quit(int exitCode) => Quit();
        /// <summary>
        /// The stack trace argument is always empty. Unity passes the trace of the logged message.
        /// </summary>
        internal static void Report(string m, LogType t) => logMessageReceived?.Invoke(m, "", t);
    }
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); Application.Report(message?.ToString(), LogType.Log); }
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); Application.Report(message?.ToString(), LogType.Warning); }
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); Application.Report(message?.ToString(), LogType.Error); }
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) { Console.Error.WriteLine(e); Application.Report(e.Message, LogType.Exception); }
    }

    public static class Time
    {
        private static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
        /// <summary>
        /// deltaTime stays at 1/60 unless set, and frameCount stays at 0 unless set. Unity updates
        /// both every frame.
        /// </summary>
        public static float deltaTime { get; set; } = 1f / 60f;
        /// <summary>
        /// This is unscaled wall-clock time since the type was first used. Unity's time is the
        /// frame's start time, scaled by timeScale.
        /// </summary>
        public static float time => realtimeSinceStartup;
        public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; set; }
    }

    // Input state: there is no device here; whoever plays the host may set the state.
    public static class Input
    {
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Axes are always 0, and the Down and Up queries are always false. Only KeysHeld answers
        /// GetKey(KeyCode) and GetMouseButton, whereas Unity reads the devices.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
        public static bool GetKey(KeyCode key) => KeysHeld.Contains(key);
        public static bool GetKey(string name) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyDown(string name) => false;
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButton(int button) => KeysHeld.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
    }

    public enum KeyCode
    {
        None, Tab, Return, Escape, Space, Delete, Z, KeypadEnter, UpArrow, DownArrow,
        RightShift, LeftShift, RightControl, LeftControl, LeftAlt, Mouse0, Mouse1, Mouse2,
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 96f;
        public static bool fullScreen { get; set; }
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.Windowed;
    }
    public enum CursorMode { Auto }
    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }
    public enum FullScreenMode { Windowed }

    public static class QualitySettings
    {
        private static int s_Level;
        public static int GetQualityLevel() => s_Level;
        public static void SetQualityLevel(int index) => s_Level = index;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => s_Level = index;
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        /// <summary>
        /// Values stay in memory and are lost when the process exits. Unity writes them to
        /// persistent storage.
        /// </summary>
        public static void SetInt(string key, int value) => s_Values[key] = value;
    }

    // The build's Resources folder: the app's text resources (<path>.xml in Resources/ beside the assemblies), or what is registered here.
    public static class Resources
    {
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        /// <summary>
        /// The Assets dictionary is searched first, and then a file named path plus .xml under
        /// Resources beside the assemblies is read as a TextAsset. Unity loads assets built from
        /// the project's Resources folders.
        /// </summary>
        public static Object Load(string path) => Assets.TryGetValue(path, out var o) ? o
            : System.IO.File.Exists(path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", path + ".xml")) ? new TextAsset(System.IO.File.ReadAllText(path)) : null;
        public static Object Load(string path, Type type) => Load(path) is Object o && type.IsInstanceOfType(o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
    /// <summary>A text resource; like the engine's, it prints as its text.</summary>
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }
    public class AsyncOperation : YieldInstruction
    {
        public float progress => 1f;
        /// <summary>
        /// A handler runs the moment it is added, since the operation counts as done. Unity calls
        /// it when the operation finishes.
        /// </summary>
        public event Action<AsyncOperation> completed { add => value(this); remove { } }
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>
        /// Only Default and UI are known, and every other name, including Unity's other built-in
        /// layers, gives -1.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : layerName == "UI" ? 5 : -1;
    }

    public static class Random
    {
        private static System.Random s_Rng = new System.Random();
        public static float Range(float min, float max) => min + (float)s_Rng.NextDouble() * (max - min);
        public static int Range(int min, int max) => s_Rng.Next(min, max);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
    public class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    public class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    public class ColorUsageAttribute : PropertyAttribute { public ColorUsageAttribute(bool showAlpha) { } public ColorUsageAttribute(bool showAlpha, bool hdr) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteAlways : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string name) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Always a default Scene, whose name is "Main" and whose roots are every parentless
        /// GameObject. Unity returns the scene actually loaded.
        /// </summary>
        public static Scene GetActiveScene() => default;
    }
}
