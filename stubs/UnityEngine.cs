// Stand-in for the Unity engine: only what src/, example/ and tests/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute;

public record struct Vector2(float x, float y)
{
    public static Vector2 right => new(1, 0);
    public static Vector2 up => new(0, 1);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public record struct Bounds(Vector3 size);

public record Sprite(Bounds bounds);

public class Object
{
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject go = original as GameObject ?? (original as Component).gameObject;
        GameObject copy = new GameObject { tag = go.tag, transform = { position = position } };
        copy.components.AddRange(go.components.Select(c => (Component)c.MemberwiseClone()));
        copy.components.ForEach(c => c.gameObject = copy);
        return (T)(original is Component c ? copy.components[go.components.IndexOf(c)] : (Object)copy);
    }

    /// <summary>
    /// Removal here is immediate, whereas Unity destroys at the end of the frame, and the children
    /// of a destroyed GameObject stay in the scene.
    /// </summary>
    public static void Destroy(Object o)
    {
        (o as Component)?.gameObject.components.Remove(o as Component);
        Engine.scene.Remove(o as GameObject);
    }

    public static T[] FindObjectsOfType<T>() => Engine.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public List<Component> components = new();
    public Transform transform;

    public GameObject()
    {
        transform = new Transform { gameObject = this };
        Engine.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        // This returns the first component of type T, so adding a second one of a type gives back
        // the older one, unlike Unity, which returns the new one.
        return GetComponent<T>();
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string t) => tag == t;
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject FindGameObjectWithTag(string t) => Engine.scene.Find(g => g.tag == t);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => transform.children.Prepend(transform).SelectMany(t => t.gameObject.components).OfType<T>().FirstOrDefault();
}

public class Transform : Component
{
    /// <summary>
    /// Setting parent keeps the local offset and so moves the object, unlike Unity's parent setter,
    /// which keeps the world position.
    /// </summary>
    public Transform parent;
    private Vector3 local;
    public Vector3 position
    {
        get => (parent?.position ?? default) + local;
        set => local = value + (parent?.position ?? default) * -1;
    }
    internal Transform[] children => Engine.scene.Select(g => g.transform).Where(t => t.parent == this).ToArray();
    public int childCount => children.Length;
    public Transform GetChild(int i) => children[i];
}

public class MonoBehaviour : Component;

public class Camera : Component
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class Animator : Component
{
    public Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public void AddForce(Vector2 force) => velocity = (Vector3)velocity + force * Engine.step;
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new(1, 1);
}

public record Collision2D(GameObject gameObject);

public static class Input
{
    public static string pressed;
    public static bool GetButtonDown(string name) => name == pressed;
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime => Engine.step * timeScale;
}

public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Engine
{
    public const float step = 0.02f;
    public static List<GameObject> scene = new();
    public static Dictionary<string, Action> scenes = new();
    private static HashSet<object> started = new(), contacts = new();

    public static void Frame()
    {
        Send("Start", Object.FindObjectsOfType<MonoBehaviour>().Where(started.Add));
        if (Time.timeScale > 0)
        {
            Send("FixedUpdate");
            Physics();
        }
        Send("Update");
        Input.pressed = null;
    }

    private static void Send(string message, IEnumerable<MonoBehaviour> scripts = null, params object[] args)
    {
        foreach (MonoBehaviour m in scripts ?? Object.FindObjectsOfType<MonoBehaviour>())
        {
            // Only non-public methods are found, so a public Start or Update is never called here,
            // unlike Unity.
            m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(m, args);
        }
    }

    private static void Physics()
    {
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            Transform t = body.transform;
            BoxCollider2D box = body.GetComponent<BoxCollider2D>();
            body.velocity.y -= 9.81f * step;
            t.position += (Vector3)body.velocity * step;
            foreach (BoxCollider2D other in Object.FindObjectsOfType<BoxCollider2D>().Where(b => b != box))
            {
                Vector3 d = t.position + other.transform.position * -1;
                float h = (box.size.y + other.size.y) / 2;
                if (Math.Abs(d.x) >= (box.size.x + other.size.x) / 2 || Math.Abs(d.y) >= h)
                {
                    contacts.Remove((box, other));
                    continue;
                }
                bool trigger = box.isTrigger || other.isTrigger;
                if (!trigger)
                {
                    // Any solid overlap lifts the body onto the top of the other box, whichever
                    // side it hit, unlike Unity's physics.
                    t.position += new Vector3(0, h - d.y, 0);
                    body.velocity.y = 0;
                }
                if (contacts.Add((box, other)))
                {
                    Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", box.gameObject.components.OfType<MonoBehaviour>(), trigger ? other : new Collision2D(other.gameObject));
                }
            }
        }
    }
}
