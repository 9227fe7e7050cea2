// Stand-in for the Unity engine (UnityEngine), not Unity itself: only what the game's scripts and
// the example call, plain but working. The host (example/) builds the scene, sends each frame's
// messages and sets Input; sounds and logs go to the console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }

public record struct Vector3(float x, float y, float z)
{
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public record struct Quaternion(float x, float y, float z, float w)
{
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        float s = MathF.Sin(angle * MathF.PI / 360);
        return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(angle * MathF.PI / 360));
    }
    public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
        return new Vector3(r.x, r.y, r.z);
    }
}

public class GameObject
{
    // the live objects of the loaded scene
    public static List<GameObject> all = new();
    public string name, tag = "Untagged";
    public bool activeSelf = true;
    public readonly Transform transform;
    readonly List<Component> components = new();

    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Only the flag changes here. Unity would also send OnDisable or OnEnable, and in this stub
    /// Start comes only when the host next sends it.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;
    /// <summary>
    /// Any string works as a tag here, giving null when nothing matches. Unity throws for a tag
    /// that is not defined.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.CompareTag(tag));

    /// <summary>
    /// Unlike Unity, adding a component here calls no Awake or OnEnable on it.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => components.OfType<T>()
        .Concat(all.Where(g => g.transform.parent == transform).SelectMany(g => g.GetComponentsInChildren<T>())).ToArray();

    // calls the method, public or not, on each component that has it
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in components.ToArray())
        {
            var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }
    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
}

public class Camera : Component
{
    // a 60 degree field of view
    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        float k = MathF.Tan(MathF.PI / 6) * p.z * 2 / Screen.height;
        return transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
    }
}

// a box of this size around the object's position
public class Collider : Component { public Vector3 size = new Vector3(1, 1, 1); }

public record struct RaycastHit(float distance, Collider collider);

public static class Physics
{
    static IEnumerable<Collider> Colliders() => GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).Where(c => c != null);

    public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
    {
        var hits = new List<RaycastHit>();
        foreach (var c in Colliders())
        {
            float near = float.NegativeInfinity, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float a = (c.transform.position[i] - c.size[i] / 2 - origin[i]) / direction[i];
                float b = (c.transform.position[i] + c.size[i] / 2 - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            // a collider that holds the ray's start is not hit
            if (near >= 0 && near <= far)
                hits.Add(new RaycastHit(near, c));
        }
        return hits.ToArray();
    }

    public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c => Enumerable.Range(0, 3)
        .Sum(i => MathF.Pow(Math.Max(Math.Abs(position[i] - c.transform.position[i]) - c.size[i] / 2, 0), 2)) <= radius * radius).ToArray();
}

public class AudioSource : Component
{
    public float volume = 1;
    public void Play() => Console.WriteLine("sound: " + gameObject.name);
}

public record struct JointLimits(float min, float max);

public class HingeJoint : Component { public JointLimits limits; }

public class Rigidbody : Component
{
    public Vector3 velocity;
    // a force over one physics step of 0.02 s on a body of 1 kg
    public void AddForce(Vector3 force) => velocity += force * 0.02f;
}

public static class Time { public static float timeScale = 1; }

public static class Input
{
    // what the host pressed and set for this frame
    public static HashSet<string> buttonsDown = new();
    public static Dictionary<string, float> axes = new();
    public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public enum CursorLockMode { None, Locked, Confined }

public static class Cursor { public static CursorLockMode lockState; }

public static class Debug
{
    public static void Log(object message) => Console.WriteLine("log: " + message);
}

public static class Random
{
    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

public static class Mathf
{
    // gradient noise: a pseudo-random unit gradient at each corner, smoothly blended
    public static float PerlinNoise(float x, float y)
    {
        int ix = (int)MathF.Floor(x), iy = (int)MathF.Floor(y);
        float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
        float Lerp(float a, float b, float t) => a + (b - a) * t;
        float Corner(int cx, int cy)
        {
            uint h = unchecked((uint)cx * 374761393u + (uint)cy * 668265263u);
            float angle = ((h ^ (h >> 13)) * 1274126177u >> 16) * (MathF.PI * 2 / 65536);
            return MathF.Cos(angle) * (x - cx) + MathF.Sin(angle) * (y - cy);
        }
        float u = Fade(x - ix), noise = Lerp(Lerp(Corner(ix, iy), Corner(ix + 1, iy), u), Lerp(Corner(ix, iy + 1), Corner(ix + 1, iy + 1), u), Fade(y - iy));
        // The result is clamped to 0..1 here, whereas Unity's PerlinNoise may return values
        // slightly outside that range.
        return Math.Clamp(noise * MathF.Sqrt(0.5f) + 0.5f, 0, 1);
    }
}

public static class Screen { public static int width = 1920, height = 1080; }

public enum TextAnchor { UpperRight }

public record struct Rect(float x, float y, float width, float height);

public class GUIStyleState { public object background; }

public class GUIStyle
{
    public TextAnchor alignment;
    public int fontSize;
    public GUIStyleState normal = new();
    public GUIStyle() { }
    public GUIStyle(GUIStyle other) => (alignment, fontSize) = (other.alignment, other.fontSize);
}

public class GUISkin { public GUIStyle box = new(); }

public static class GUI
{
    public static GUISkin skin = new();
    // nothing is drawn: the host reads the box's text
    public static string boxText;
    public static void Box(Rect position, string text, GUIStyle style) => boxText = text;
}
