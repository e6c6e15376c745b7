// A plain stand-in for the Unity engine's player loop, input, time, randomness and log.
using System.Reflection;

namespace UnityEngine;

public static class PlayerLoop
{
    public static readonly List<GameObject> scene = new();

    // Plays one frame with these keys held.
    public static void Frame(params KeyCode[] keys)
    {
        Input.before = Input.held;
        Input.held = new(keys);
        while (Behaviours().FirstOrDefault(b => !b.started) is MonoBehaviour fresh) {
            fresh.started = true;
            Send(fresh, "Start");
        }
        foreach (var b in Behaviours()) Send(b, "FixedUpdate");
        Physics.Step();
        foreach (var b in Behaviours()) Send(b, "Update");
        Time.time += Time.deltaTime;
    }

    // Empties the scene and sets the time back to 0.
    public static void Reset()
    {
        scene.Clear();
        Physics.touching.Clear();
        Input.held = new();
        Time.time = 0;
    }

    static List<MonoBehaviour> Behaviours() => scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    internal static void Send(GameObject target, string message, object argument)
    {
        foreach (var b in target.components.OfType<MonoBehaviour>()) Send(b, message, argument);
    }

    static void Send(MonoBehaviour target, string message, params object[] arguments) =>
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, arguments);
}

public enum KeyCode { W, A, S, D, Q, E, Space, LeftShift, Mouse0 }

public static class Input
{
    internal static HashSet<KeyCode> held = new(), before = new();

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    public static bool GetMouseButton(int button) => button == 0 && GetKey(KeyCode.Mouse0);

    /// <summary>
    /// Jumps straight to −1, 0 or 1; Unity's default keyboard axes ease there.
    /// </summary>
    public static float GetAxis(string axisName) =>
        axisName == "Horizontal" ? Held(KeyCode.D) - Held(KeyCode.A) : Held(KeyCode.W) - Held(KeyCode.S);

    static float Held(KeyCode key) => GetKey(key) ? 1 : 0;
}

public static class Time
{
    public static float time { get; internal set; }
    /// <summary>
    /// Fixed at 0.02, and Frame runs FixedUpdate once each; in Unity deltaTime follows real frame
    /// time and FixedUpdate may run zero or several times a frame.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
