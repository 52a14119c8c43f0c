// Stand-in for the Unity engine (UnityEngine): objects, components and the frame loop that the host runs.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine;

/// <summary>The host's side: the scene's root objects and the frame loop.</summary>
public static class Engine
{
    public static readonly List<GameObject> Roots = new();
    internal static readonly List<MonoBehaviour> Behaviours = new();
    internal static readonly List<Coroutine> Coroutines = new();
    internal static readonly List<DG.Tweening.Tween> Tweens = new();
    internal static List<Action> Operations = new();
    internal static readonly HashSet<KeyCode> Keys = new();
    static readonly MainThread context = new();

    /// <summary>The key counts as pressed during the next frame.</summary>
    public static void Press(KeyCode key) => Keys.Add(key);

    /// <summary>One frame: posted continuations, Start, Update, coroutines, tweens, async operations.</summary>
    public static void Step(float deltaTime)
    {
        SynchronizationContext.SetSynchronizationContext(context);
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        for (int n = context.Queue.Count; n > 0 && context.Queue.TryDequeue(out var posted); n--) Safe(posted);
        foreach (var b in Behaviours.ToArray())
            if (b && b.gameObject.activeInHierarchy && !b.started) { b.started = true; b.Send("Start"); }
        foreach (var b in Behaviours.ToArray())
            if (b && b.gameObject.activeInHierarchy && b.started) b.Send("Update");
        foreach (var c in Coroutines.ToArray()) Safe(() => { if (!c.Advance()) Coroutines.Remove(c); });
        foreach (var t in Tweens.ToArray()) Safe(() => t.Advance(deltaTime));
        var operations = Operations;
        Operations = new();
        operations.ForEach(Safe);
        Keys.Clear();
    }

    internal static void Safe(Action action)
    {
        try { action(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    /// <summary>The main thread's context: what is posted to it runs at the start of a later frame.</summary>
    sealed class MainThread : SynchronizationContext
    {
        internal readonly ConcurrentQueue<Action> Queue = new();
        public override void Post(SendOrPostCallback d, object state) => Queue.Enqueue(() => d(state));
    }
}

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }

    // Unity's null rules: a destroyed object equals null and is false.
    public static implicit operator bool(Object o) => o != null;
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
    public static bool operator !=(Object a, Object b) => !(a == b);

    internal void Send(string message)
    {
        try { GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    /// <summary>Destroys a GameObject with its components and children, at once.</summary>
    public static void Destroy(Object o)
    {
        // In this stub only a GameObject can be destroyed, at once, and its components get no
        // OnDestroy. Unity also destroys a lone component, sends OnDestroy, and delays destruction
        // until after the current Update loop.
        if (o is not GameObject g || !g) return;
        foreach (Transform child in g.transform) Destroy(child.gameObject);
        g.transform.SetParent(null);
        Engine.Roots.Remove(g);
        g.components.ForEach(c => c.Destroyed());
        g.destroyed = true;
    }

    /// <summary>Copies a GameObject's hierarchy; references inside it point to the copies.</summary>
    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        var map = new Dictionary<Object, Object>();
        var clone = Copy((GameObject)(Object)original, map);
        foreach (var c in map.Values.OfType<Component>())
            for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var copy)) field.SetValue(c, copy);
                    else if (value is Events.UnityEvent) field.SetValue(c, Activator.CreateInstance(value.GetType()));
                }
        clone.name += "(Clone)";
        clone.transform.SetParent(parent, false);
        if (clone.activeInHierarchy) clone.AwakeAll();
        return (T)(Object)clone;
    }

    static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(g.name) { tag = g.tag };
        copy.SetActive(g.activeSelf);
        map[g] = copy;
        foreach (var c in g.components)
        {
            // MemberwiseClone shares reference fields such as lists between the original and the
            // copy, whereas Unity's Instantiate gives the copy its own serialized lists.
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            map[c] = clone;
            if (clone is Transform t) copy.components[0] = t.Reset();
            else copy.components.Add(clone);
            (clone as MonoBehaviour)?.Fresh();
        }
        foreach (Transform child in g.transform) Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
        return copy;
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform => (Transform)components[0];
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        components.Add(new RectTransform { gameObject = this });
        Engine.Roots.Add(this);
    }

    /// <summary>Awake runs for the components that this makes active for the first time.</summary>
    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        activeSelf = value;
        // Only Awake is sent here. Unity also sends OnEnable on activation and OnDisable on
        // deactivation.
        if (!was && activeInHierarchy) AwakeAll();
    }

    internal void AwakeAll()
    {
        foreach (var b in GetComponentsInChildren<MonoBehaviour>(false)) b.Awaken();
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType)
    {
        var c = (Component)Activator.CreateInstance(componentType);
        c.gameObject = this;
        components.Add(c);
        if (c is MonoBehaviour b)
        {
            Engine.Behaviours.Add(b);
            if (activeInHierarchy) b.Awaken();
        }
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool includeInactive) =>
        Hierarchy(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

    IEnumerable<GameObject> Hierarchy(bool includeInactive) =>
        includeInactive || activeInHierarchy
            ? transform.Cast<Transform>().SelectMany(child => child.gameObject.Hierarchy(includeInactive)).Prepend(this)
            : Enumerable.Empty<GameObject>();

    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) =>
        Engine.Roots.ToArray().SelectMany(r => r.Hierarchy(false)).FirstOrDefault(g => g.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
    public T GetComponentInChildren<T>() => gameObject.GetComponentsInChildren<T>(false).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);

    public T GetComponentInParent<T>()
    {
        for (var t = transform; t != null; t = t.parent)
            if (t.GetComponent<T>() is T found) return found;
        return default;
    }

    internal virtual void Destroyed() => destroyed = true;
}

/// <summary>Every transform is a RectTransform here. Position ignores scale; TransformVector applies the lossy scale.</summary>
public class Transform : Component, IEnumerable
{
    List<Transform> children = new();
    public Transform parent { get; private set; }
    public Vector3 localPosition;
    public Vector3 localScale = new(1, 1, 1);
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

    internal Transform Reset()
    {
        (children, parent) = (new(), null);
        return this;
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Vector3 TransformVector(float x, float y, float z)
    {
        var s = parent == null ? new Vector3(x, y, z) : parent.TransformVector(x, y, z);
        return new(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
    }

    public void SetParent(Transform newParent, bool worldPositionStays = true)
    {
        var world = position;
        if (parent != null) parent.children.Remove(this); else Engine.Roots.Remove(gameObject);
        parent = newParent;
        if (parent != null) parent.children.Add(this); else if (!destroyed) Engine.Roots.Add(gameObject);
        if (worldPositionStays) position = world;
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
    /// <summary>
    /// Here the rect always starts at (0, 0). Unity's rect starts at minus pivot times size, for
    /// example (-50, -50) for a 100 by 100 rect with the default centre pivot.
    /// </summary>
    public Rect rect => new(0, 0, sizeDelta.x, sizeDelta.y);
    public Vector2 anchoredPosition
    {
        get => localPosition;
        // Here anchoredPosition is simply localPosition's x and y, with no anchors or pivot, which
        // Unity measures it against.
        set => localPosition = new(value.x, value.y, localPosition.z);
    }
}

public class MonoBehaviour : Component
{
    internal bool started, awoken;
    CancellationTokenSource onDestroy;
    public CancellationToken destroyCancellationToken => (onDestroy ??= new()).Token;

    /// <summary>Runs the routine to its first yield now, the rest in the frames after.</summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var c = new Coroutine(this, routine);
        if (c.Advance()) Engine.Coroutines.Add(c);
        return c;
    }

    internal void Awaken()
    {
        if (!awoken) Send("Awake");
        awoken = true;
    }

    internal void Fresh()
    {
        started = awoken = false;
        onDestroy = null;
        Engine.Behaviours.Add(this);
    }

    internal override void Destroyed()
    {
        base.Destroyed();
        Engine.Behaviours.Remove(this);
        onDestroy?.Cancel();
    }
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject, new()
    {
        var o = new T();
        // Only OnEnable is sent here; Unity sends Awake before OnEnable.
        o.Send("OnEnable");
        return o;
    }
}

public sealed class Coroutine
{
    readonly MonoBehaviour owner;
    readonly Stack<IEnumerator> stack = new();
    float resumeAt;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        stack.Push(routine);
    }

    /// <summary>Runs to the next yield; false once finished, or when its object is gone or inactive.</summary>
    internal bool Advance()
    {
        if (!owner || !owner.gameObject.activeInHierarchy) return false;
        if (Time.time < resumeAt) return true;
        while (stack.Count > 0)
        {
            var top = stack.Peek();
            if (!top.MoveNext()) stack.Pop();
            else if (top.Current is IEnumerator nested) stack.Push(nested);
            else
            {
                if (top.Current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
                return true;
            }
        }
        return false;
    }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
}

public enum KeyCode { Space = 32 }

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.Keys.Contains(key);
}

public enum RuntimePlatform { LinuxEditor = 16 }

public static class Application
{
    /// <summary>
    /// The stub always reports LinuxEditor, while Unity reports the platform it runs on.
    /// </summary>
    public static RuntimePlatform platform => RuntimePlatform.LinuxEditor;
    /// <summary>Set by the host.</summary>
    public static string persistentDataPath { get; set; }
}

public static class Random
{
    public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
    public static void LogException(Exception e) => LogError(e.GetType().Name + ": " + e.Message);
}

public sealed class SerializeField : Attribute { }
public sealed class CreateAssetMenu : Attribute { public string fileName, menuName; }
public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
