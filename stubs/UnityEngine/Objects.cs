// Stand-in for the Unity engine: objects, components, transforms and the frame loop, only what the game's scripts and its start call.
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    /// <summary>
    /// This removes the object and every descendant at once, whereas Unity waits for the end of the
    /// frame. Passing a Component throws here, whereas Unity destroys just that component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.objects.RemoveAll(o => o.IsIn((GameObject)obj));
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public readonly List<Component> components = new();
    public Transform transform => GetComponent<Transform>();
    public bool activeInHierarchy => activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    /// <summary>
    /// Only the flag changes here; Unity would also call OnEnable or OnDisable on the object's
    /// behaviours.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public void SendMessage(string method, object value = null)
    {
        // A missing receiving method is silently ignored here, whereas Unity's default SendMessage
        // reports an error.
        foreach (var b in components.OfType<MonoBehaviour>().ToArray())
        {
            var m = b.GetType().GetMethod(method, Engine.Flags);
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    internal bool IsIn(GameObject root) => this == root || transform.parent != null && transform.parent.gameObject.IsIn(root);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    Vector3 local;
    public Transform parent;
    public Vector3 eulerAngles { get; set; }
    public Vector3 up => Turn(World, Vector3.up);

    N.Quaternion World
    {
        get
        {
            var d = MathF.PI / 180;
            var q = N.Quaternion.CreateFromYawPitchRoll(eulerAngles.y * d, eulerAngles.x * d, eulerAngles.z * d);
            return parent == null ? q : parent.World * q;
        }
    }

    public Vector3 position
    {
        get => parent == null ? local : parent.position + Turn(parent.World, local);
        set => local = parent == null ? value : Turn(N.Quaternion.Inverse(parent.World), value - parent.position);
    }

    public void Translate(float x, float y, float z) => position += Turn(World, new Vector3(x, y, z));

    static Vector3 Turn(N.Quaternion q, Vector3 v)
    {
        var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q);
        return new Vector3(r.X, r.Y, r.Z);
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class WaitForSeconds(float seconds)
{
    public readonly float seconds = seconds;
}

// The host's side: the scene's objects and one frame of the player loop.
public static class Engine
{
    internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public static readonly List<GameObject> objects = new();
    internal static readonly List<(MonoBehaviour b, IEnumerator e, float wake)> routines = new();

    internal static void Resume(MonoBehaviour b, IEnumerator e)
    {
        if (e.MoveNext())
        {
            routines.Add((b, e, Time.time + (e.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2)));
        }
    }

    public static void Frame(Action physics = null)
    {
        Time.time += Time.deltaTime;
        Call("Start");
        Call("FixedUpdate");
        physics?.Invoke();
        Call("Update");
        foreach (var r in routines.ToArray())
        {
            if (Time.time >= r.wake - 0.0001f && routines.Remove(r) && r.b.gameObject.activeInHierarchy) Resume(r.b, r.e);
        }
        Call("LateUpdate");
        Input.pressed.Clear();
        SceneManager.LoadPending();
    }

    // Start for the behaviours that have not started, any other method for those that have.
    internal static void Call(string method)
    {
        foreach (var o in objects.ToArray())
        {
            foreach (var b in o.components.OfType<MonoBehaviour>())
            {
                if (o.activeInHierarchy && b.started != (method == "Start"))
                {
                    b.started = true;
                    b.GetType().GetMethod(method, Flags)?.Invoke(b, null);
                }
            }
        }
    }
}
