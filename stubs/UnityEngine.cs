// A plain stand-in for the Unity engine, with what the scripts and the start use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 back => new(0, 0, -1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion identity => default;
    public static Quaternion Euler(float x, float y, float z) => new(new(x, y, z));

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        var (a, b, m) = (from.eulerAngles, to.eulerAngles, maxDegreesDelta);
        // Clamps each Euler angle separately, unlike Unity, which turns along the shortest arc.
        return Euler(a.x + Math.Clamp(b.x - a.x, -m, m), a.y + Math.Clamp(b.y - a.y, -m, m), a.z + Math.Clamp(b.z - a.z, -m, m));
    }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 seconds, unlike Unity, where it is the measured duration of the last frame.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public class RangeAttribute(float min, float max) : Attribute;

public class Object
{
    public string name;
    bool destroyed;
    public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed && (obj is not Component c || c.gameObject);
    /// <summary>
    /// Marks the object dead at once, so it tests false immediately; Unity defers the destruction
    /// to the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) => obj.destroyed = true;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        original.components.Skip(1).ToList().ForEach(c => copy.Add((Component)c.MemberwiseClone()));
        var t = copy.transform;
        (t.position, t.rotation, t.parent) = (position, rotation, parent);
        return copy;
    }
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = Add(new Transform());
        Engine.scene.Add(this);
    }

    /// <summary>
    /// Only sets the flag; Unity also sends OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new() => Add(new T());

    internal T Add<T>(T component) where T : Component
    {
        components.Add(component);
        component.gameObject = this;
        (component as MonoBehaviour)?.Send("Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public bool CompareTag(string tag) => gameObject.tag == tag;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
}

public class Camera : Component
{
    /// <summary>
    /// Returns the first live Camera whatever its tag, unlike Unity, which picks the first enabled
    /// camera tagged MainCamera.
    /// </summary>
    public static Camera main => Engine.Find<Camera>();
}

public class Collider : Component;

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Sprite : Object;

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class AudioSource : Component
{
    public void Play() => Console.WriteLine("sound " + gameObject.name);
}

public class WaitForSecondsRealtime(float seconds)
{
    internal double until = Engine.time + seconds;
}

public record Coroutine(MonoBehaviour owner, IEnumerator routine)
{
    internal bool Step() => routine.Current is WaitForSecondsRealtime wait && Engine.time < wait.until || routine.MoveNext();
}

public class MonoBehaviour : Component
{
    internal bool started;
    internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine(this, routine);
        Engine.routines.Add(coroutine);
        coroutine.Step();
        return coroutine;
    }

    public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        IEnumerator Repeat()
        {
            for (var wait = time; ; wait = repeatRate, Send(methodName))
                yield return new WaitForSecondsRealtime(wait);
        }
        StartCoroutine(Repeat());
    }
}

// A frame: physics, then Start and Update, then coroutines.
public static class Engine
{
    public static List<GameObject> scene = new();
    internal static List<Coroutine> routines = new();
    internal static double time;
    public static List<T> Live<T>() => scene.Where(o => o && o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
    public static T Find<T>() => Live<T>().FirstOrDefault();

    public static void Step()
    {
        time += Time.deltaTime;
        foreach (var body in Live<Rigidbody>())
        {
            var p = body.transform.position += body.velocity * Time.deltaTime;
            foreach (var other in Live<Collider>())
            {
                var (x, y, z) = other.transform.position + p * -1;
                // Any overlap within one unit sends OnTriggerEnter on every frame it lasts,
                // whereas Unity sends it only once on entering.
                if (body && other && other.gameObject != body.gameObject && x * x + y * y + z * z <= 1)
                    body.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send("OnTriggerEnter", other));
            }
        }
        foreach (var script in Live<MonoBehaviour>().Where(s => s))
        {
            if (!script.started)
                script.Send("Start");
            script.started = true;
            script.Send("Update");
        }
        foreach (var routine in routines.ToList())
            if (!routine.owner || routine.owner.gameObject.activeSelf && !routine.Step())
                routines.Remove(routine);
        scene.RemoveAll(o => !o);
    }
}
