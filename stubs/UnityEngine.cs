// Stand-in for the Unity engine: what the game's scripts call, and Engine, with which a host plays scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => this * (1 / magnitude);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Reflect(Vector3 direction, Vector3 normal) => direction - normal * (2 * Dot(direction, normal));

    // A critically damped spring: eases toward target, getting there in about smoothTime.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
    {
        float omega = 2 / smoothTime, fade = MathF.Exp(-omega * Time.deltaTime);
        Vector3 offset = current - target, push = (velocity + offset * omega) * Time.deltaTime;
        velocity = (velocity - push * omega) * fade;
        return target + (offset + push) * fade;
    }

    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);

    public Vector3 GetPoint(float distance) => origin + direction * distance;
}

public struct RaycastHit
{
    public Vector3 point, normal;
    public Collider collider;
    public Transform transform => collider.transform;
}

public struct Color
{
    public static Color blue, magenta;
}

public enum KeyCode
{
    W, A, S, D, Q, E, Escape, Mouse0
}

public static class Mathf
{
    public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
}

public class GameObject
{
    public string name, tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Only flips the flag; Unity also calls OnEnable or OnDisable on the object's scripts, which
    /// this stub never does.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// Unity throws for a tag not defined in its tag manager; here such a tag just gives an empty
    /// array.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;

    public bool CompareTag(string tag) => gameObject.tag == tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
}

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    /// <summary>
    /// isPlaying stays true once Play is called, whereas in Unity it turns false when the clip ends
    /// or Stop is called.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class Transform : Component
{
    Transform parentTransform;
    readonly List<Transform> children = new();
    Vector3 place;

    public Vector3 right { get; private set; } = Vector3.right;
    public Vector3 up { get; private set; } = Vector3.up;
    public Vector3 forward { get; private set; } = Vector3.forward;
    public int childCount => children.Count;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    // In world space; children follow their parent's moves and turns.
    public Vector3 position
    {
        get => place;
        set
        {
            Vector3 move = value - place;
            Each(t => t.place += move);
        }
    }

    public Transform GetChild(int index) => children[index];

    public void Translate(Vector3 v) => position += right * v.x + up * v.y + forward * v.z;

    public void Rotate(float xAngle, float yAngle, float zAngle)
    {
        Turn(forward, zAngle);
        Turn(right, xAngle);
        Turn(up, yAngle);
    }

    // Up stays toward the world's up; children do not follow (no caller's object has any).
    public void LookAt(Vector3 point)
    {
        forward = (point - place).normalized;
        right = Vector3.Cross(Vector3.up, forward).normalized;
        up = Vector3.Cross(forward, right);
    }

    void Turn(Vector3 axis, float degrees)
    {
        float a = degrees * MathF.PI / 180;
        Vector3 pivot = place;
        Vector3 Spin(Vector3 v) => v * MathF.Cos(a) + Vector3.Cross(axis, v) * MathF.Sin(a) + axis * (Vector3.Dot(axis, v) * (1 - MathF.Cos(a)));
        Each(t => (t.place, t.right, t.up, t.forward) = (pivot + Spin(t.place - pivot), Spin(t.right), Spin(t.up), Spin(t.forward)));
    }

    void Each(Action<Transform> action)
    {
        action(this);
        children.ForEach(c => c.Each(action));
    }
}

public class Collider : Component
{
}

// A box centred on its transform and turned with it.
public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);
}

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);

    // The nearest box entered within maxDistance; not one that the ray starts on or in.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = -1)
    {
        hit = default;
        direction = direction.normalized;
        // The default mask of -1 lets every layer through, whereas Unity's default leaves out the
        // Ignore Raycast layer.
        foreach (BoxCollider box in Engine.objects.Where(o => o.activeInHierarchy && (layerMask >> o.layer & 1) != 0).SelectMany(o => o.components.OfType<BoxCollider>()))
        {
            Transform t = box.transform;
            Vector3[] axes = { t.right, t.up, t.forward };
            float[] half = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
            float enter = 1e-4f, exit = hit.collider == null ? maxDistance : Vector3.Distance(origin, hit.point);
            Vector3 normal = default;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(origin - t.position, axes[i]), d = Vector3.Dot(direction, axes[i]);
                float near = MathF.Min((-half[i] - o) / d, (half[i] - o) / d), far = MathF.Max((-half[i] - o) / d, (half[i] - o) / d);
                if (near > enter)
                    (enter, normal) = (near, axes[i] * -MathF.Sign(d));
                exit = MathF.Min(exit, far);
            }
            if (normal.magnitude > 0 && enter <= exit)
                hit = new RaycastHit { point = origin + direction * enter, normal = normal, collider = box };
        }
        return hit.collider != null;
    }
}

public class Camera : Behaviour
{
    public float fieldOfView = 60;

    public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

    public Ray ScreenPointToRay(Vector3 p)
    {
        float perPixel = MathF.Tan(fieldOfView * MathF.PI / 360) * 2 / Screen.height;
        // The ray starts at the camera's position, whereas Unity's starts on the near clipping
        // plane.
        return new Ray(transform.position, transform.forward + transform.right * ((p.x - Screen.width / 2f) * perPixel) + transform.up * ((p.y - Screen.height / 2f) * perPixel));
    }
}

public static class Input
{
    public static Vector3 mousePosition;
    public static readonly HashSet<KeyCode> held = new(), down = new();

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class Screen
{
    public static int width = 800, height = 600;
}

public static class Time
{
    public static float deltaTime = 1f / 60;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    /// <summary>
    /// Draws nothing, whereas Unity draws the line in the Scene view.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 direction, Color color)
    {
    }
}

public static class Application
{
    /// <summary>
    /// Only sets Engine.quit for the host's loop, whereas Unity closes the player.
    /// </summary>
    public static void Quit() => Engine.quit = true;
}

// The host's side: the loaded scene, the loader that lays out a scene by name, and the frame.
public static class Engine
{
    public static readonly List<GameObject> objects = new();
    public static Action<string> loader;
    public static string scene;
    public static bool quit;
    internal static string pending;

    // Start, Update, the tweens, a pending scene load, then Awake for the scripts that have not had it.
    public static void Frame()
    {
        Call("Start", s => s.enabled && !s.started && (s.started = true));
        Call("Update", s => s.enabled);
        LeanTween.Advance(Time.deltaTime);
        if (pending != null)
        {
            objects.Clear();
            LeanTween.running.Clear();
            (scene, pending) = (pending, null);
            loader(scene);
        }
        Call("Awake", s => !s.awoken && (s.awoken = true));
    }

    static void Call(string method, Func<MonoBehaviour, bool> due)
    {
        foreach (MonoBehaviour script in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().Where(due))
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
    }
}
