// Stand-in for the Unity engine: values, components that hold what the scripts set, input, time and a ray that finds boxes. No physics.
namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 up => new(0, 1);
    public static Vector2 down => new(0, -1);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        var d = target - current;
        var length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        return length <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / length);
    }
}

public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color grey => new(0.5f, 0.5f, 0.5f);
    public static Color black => new(0, 0, 0);
    public static Color white => new(1, 1, 1);
}

public class SpriteRenderer : Component { public Color color = Color.white; }
public class AudioSource : Component { public float volume = 1; }
public class Rigidbody2D : Component { public Vector2 velocity; }
public class Collider2D : Component { }
public class BoxCollider2D : Collider2D { public Vector2 size = new(1, 1); }

public class Animator : Component
{
    public readonly Dictionary<string, object> parameters = new();
    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetInteger(string name, int value) => parameters[name] = value;
    public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
    public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
}

public class Collision2D(GameObject other)
{
    public GameObject gameObject => other;
}

public struct RaycastHit2D { public Collider2D collider; }

public struct LayerMask
{
    public static readonly string[] names = new string[32];
    int value;
    public static int GetMask(params string[] layerNames) => layerNames.Select(n => Array.IndexOf(names, n)).Where(i => i >= 0).Sum(i => 1 << i);
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new() { value = value };
}

public static class Physics2D
{
    // The box of a collider on a layer in the mask that meets the bounding box of the segment.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
        var end = new Vector2(origin.x + direction.x * distance, origin.y + direction.y * distance);
        // Returns the first box, in object order, that overlaps the segment's bounding rectangle.
        // Unity returns the nearest collider the ray actually hits.
        var box = Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0).Select(o => o.GetComponent<BoxCollider2D>()).FirstOrDefault(b => b != null
            && Math.Min(origin.x, end.x) <= b.transform.position.x + b.size.x / 2 && Math.Max(origin.x, end.x) >= b.transform.position.x - b.size.x / 2
            && Math.Min(origin.y, end.y) <= b.transform.position.y + b.size.y / 2 && Math.Max(origin.y, end.y) >= b.transform.position.y - b.size.y / 2);
        return new RaycastHit2D { collider = box };
    }
}

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<string> pressed = new();
    /// <summary>
    /// Returns the raw stored value, and 0 for an unknown name. Unity smooths keyboard axes and
    /// throws for an axis that is not set up.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
}

public static class Time
{
    public static float deltaTime = 0.02f;
    public static float time;
    /// <summary>
    /// Engine.Frame ignores timeScale, so time advances by deltaTime each frame even at 0. In
    /// Unity, a timeScale of 0 stops scaled time.
    /// </summary>
    public static float timeScale = 1;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool hasQuit;
    public static void Quit() => hasQuit = true;
}

public class SerializeField : Attribute { }
