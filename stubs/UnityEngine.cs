// Stand-in for the Unity engine: the members that Map.cs and example/Host.cs call.
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z = 0)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
}

public record struct Vector3Int(int x, int y, int z = 0);

public struct Vector2 { public float y; }

public struct Color { public float r, g, b, a; }

public class SerializeField : Attribute { }

public class RuleTile { }

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);

    public static float MoveTowards(float current, float target, float maxDelta) =>
        Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
}

public static class Time { public static float deltaTime; }

public static class Input
{
    public static Vector3 mousePosition;
    public static Vector2 mouseScrollDelta;
    public static Dictionary<string, float> axes = new();

    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
}

public class Transform { public Vector3 position; }

public class GameObject
{
    public List<Component> components = new();
    public List<GameObject> children = new();
    public Transform transform = new();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() =>
        components.OfType<T>().Concat(children.Select(c => c.GetComponentInChildren<T>())).FirstOrDefault(c => c != null);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    /// <summary>
    /// Invokes the method on this component only, and a missing method makes GetMethod return null
    /// and Invoke throw. Unity sends the message to every MonoBehaviour on the GameObject.
    /// </summary>
    public void SendMessage(string methodName) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
}

public class MonoBehaviour : Component { }

public class Grid : Component
{
    /// <summary>
    /// Assumes unit cells at the origin and returns z 0, ignoring the grid's transform and cell
    /// size, which Unity's Grid uses.
    /// </summary>
    public Vector3Int WorldToCell(Vector3 position) => new((int)MathF.Floor(position.x), (int)MathF.Floor(position.y));
}

public class Camera : Component
{
    public static Camera main;
    public float orthographicSize;
    public int pixelWidth, pixelHeight;

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float unit = 2 * orthographicSize / pixelHeight;
        return transform.position + new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, position.z);
    }
}
