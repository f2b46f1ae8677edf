// Stand-in for the Unity engine: the members that the scripts and the start call, and the frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static readonly Vector3 zero = new(0, 0, 0), up = new(0, 1, 0), right = new(1, 0, 0), forward = new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -1f * b;
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public static Vector3 operator *(float f, Vector3 a) => a * f;
}

public struct Quaternion { public static Quaternion identity; }
public static class Random { public static float value => (float)System.Random.Shared.NextDouble(); }
public static class Time { public static float deltaTime, time; }
public enum SendMessageOptions { DontRequireReceiver }
public enum ForceMode { VelocityChange }
public class RangeAttribute(float min, float max) : System.Attribute { }
public class WaitForSeconds(float seconds) { internal float seconds = seconds; }
public class AudioClip : Object { }
public class Collider : Component { public bool enabled = true; }
public class SphereCollider : Collider { }

public static class AudioSource
{
    /// <summary>
    /// This prints the clip's name and plays nothing, whereas Unity plays the clip at the given
    /// position.
    /// </summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => System.Console.WriteLine($"sound: {clip.name}");
}

public class Object
{
    public string name;

    // False when unset or destroyed.
    public static implicit operator bool(Object o) => o != null && (o is not GameObject g || Scene.objects.Contains(g));

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
        foreach (Component component in original.components.Where(c => c is not Transform))
        {
            ((Component)component.MemberwiseClone()).gameObject = copy;
        }
        foreach (Transform child in original.transform.children)
        {
            Instantiate(child.gameObject, child.localPosition, rotation).transform.parent = copy.transform;
        }
        copy.transform.position = position;
        return copy;
    }

    /// <summary>
    /// The object leaves the scene at once, whereas Unity delays destruction until after the
    /// current Update loop.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        Scene.objects.Remove(obj);
        obj.transform.children.ForEach(child => Destroy(child.gameObject));
    }
}

public class GameObject : Object
{
    public string tag;
    public Transform transform { get; }
    public bool activeSelf { get; internal set; } = true;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Scene.objects.Add(this);
    }

    internal bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Awake waits for the next Step here, whereas Unity calls it during AddComponent on an active
    /// object.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() => new T { gameObject = this };

    public static GameObject Find(string name) => Scene.objects.LastOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set { field = value; value.components.Add(this); } }

    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.components.ForEach(c => c.Call(methodName, value));

    internal void Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

// Parenting keeps the local position; Rotate only sums the angles per axis.
public class Transform : Component
{
    public Vector3 localPosition, eulerAngles, localScale = new(1, 1, 1);
    public Transform parent;
    /// <summary>
    /// Always world right, whereas Unity turns this by the transform's rotation.
    /// </summary>
    public Vector3 right => Vector3.right;
    internal List<Transform> children => Scene.objects.Select(g => g.transform).Where(t => t.parent == this).ToList();

    public Vector3 position
    {
        get => (parent?.position ?? Vector3.zero) + localPosition;
        set => localPosition = value - (parent?.position ?? Vector3.zero);
    }

    public Transform GetChild(int index) => children[index];

    public void Rotate(Vector3 axis, float angle) => eulerAngles += axis * angle;
}

public class Rigidbody : Component
{
    /// <summary>
    /// Nothing here moves a body by its velocity or applies gravity, unlike Unity's physics.
    /// </summary>
    public Vector3 velocity;
    public bool useGravity = true;

    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}

public class Camera : Component
{
    /// <summary>
    /// The first camera in the scene is returned, whereas Unity picks the camera tagged MainCamera.
    /// </summary>
    public static Camera main => Scene.objects.SelectMany(g => g.components.OfType<Camera>()).First();
}

public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time) => Scene.waiting.Add((Time.time + time, () => Call(methodName)));

    // Runs to the next yield: null waits a frame, WaitForSeconds that long.
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Scene.waiting.Add((Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f), () => StartCoroutine(routine)));
        }
    }
}

public static class Scene
{
    internal static List<GameObject> objects = new();
    internal static List<(float at, System.Action run)> waiting = new();
    static HashSet<MonoBehaviour> started = new();

    public static void Clear()
    {
        objects.Clear();
        waiting.Clear();
    }

    // Awake and Start of new scripts, Update, then the Invoke calls and coroutines due.
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var scripts = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        var fresh = scripts.Where(started.Add).ToList();
        fresh.ForEach(s => s.Call("Awake"));
        fresh.ForEach(s => s.Call("Start"));
        scripts.ForEach(s => s.Call("Update"));
        var due = waiting.FindAll(w => w.at <= Time.time);
        waiting.RemoveAll(due.Contains);
        due.ForEach(w => w.run());
    }
}
