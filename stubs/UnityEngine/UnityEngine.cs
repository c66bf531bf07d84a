// Stand-in for the Unity engine, which can't run here: only the members the scripts call, plus
// Host, the least a host needs to run frames. No renderer and no physics engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }
public enum TouchPhase { Began, Moved, Ended }

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
}

public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
}

public struct Touch {
    public TouchPhase phase;
    public Vector2 position;
}

public static class Application {
    /// <summary>
    /// Settable here so a host can pick the platform; in Unity it is read-only and reports the
    /// player the build runs on.
    /// </summary>
    public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
}

public static class Time {
    public static float deltaTime;
    public static float timeScale = 1f;
}

/// <summary>What the host sets before a frame.</summary>
public static class Input {
    public static Touch[] touches = new Touch[0];
    public static Vector3 mousePosition;
    public static bool mouseDown, mouseUp;
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
    /// <summary>
    /// The button argument is ignored, so every button reads the same flag, unlike Unity, which
    /// tracks each mouse button apart.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => mouseDown;
    public static bool GetMouseButtonUp(int button) => mouseUp;
}

public static class PlayerPrefs {
    internal static Dictionary<string, object> values = new Dictionary<string, object>();
    public static string GetString(string key) => values.TryGetValue(key, out var v) ? (string)v : "";
    public static void SetString(string key, string value) => values[key] = value;
    public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
    public static void SetInt(string key, int value) => values[key] = value;
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}

public class Texture2D {
}

public class Transform : Component {
    public Vector3 position;
    N.Quaternion rotation = N.Quaternion.Identity;

    static float Rad(float degrees) => degrees * MathF.PI / 180;
    static float Deg(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

    // Euler angles in the engine's order: z, then x, then y.
    static N.Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(Rad(y), Rad(x), Rad(z));

    public Vector3 eulerAngles {
        get {
            var f = N.Vector3.Transform(N.Vector3.UnitZ, rotation);
            var r = N.Vector3.Transform(N.Vector3.UnitX, rotation);
            var u = N.Vector3.Transform(N.Vector3.UnitY, rotation);
            return new Vector3(Deg(Math.Asin(Math.Clamp(-f.Y, -1, 1))), Deg(Math.Atan2(f.X, f.Z)), Deg(Math.Atan2(r.Y, u.Y)));
        }
    }

    /// <summary>Turns the forward axis (z) towards the point, with y up.</summary>
    public void LookAt(Vector3 target) {
        float dx = target.x - position.x, dy = target.y - position.y, dz = target.z - position.z;
        rotation = Euler(Deg(Math.Atan2(-dy, Math.Sqrt(dx * dx + dz * dz))), Deg(Math.Atan2(dx, dz)), 0);
    }

    /// <summary>Rotates about the object's own axes.</summary>
    public void Rotate(Vector3 eulers) {
        rotation = rotation * Euler(eulers.x, eulers.y, eulers.z);
    }
}

public class GameObject {
    public string name;
    public string tag;
    public Transform transform;
    public bool activeSelf = true;
    readonly List<Component> components = new List<Component>();

    public GameObject(string name) {
        this.name = name;
        transform = new Transform { gameObject = this };
    }

    /// <summary>
    /// Only flips the flag: Update stops for the object, but unlike Unity no OnEnable or OnDisable
    /// is called.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        if (c is MonoBehaviour b) {
            Host.behaviours.Add(b);
        }
        return c;
    }

    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

    /// <summary>Calls the method, private ones too, on each behaviour of this object.</summary>
    public void SendMessage(string methodName, object value) {
        foreach (var c in components.ToArray()) {
            (c as MonoBehaviour)?.Call(methodName, value);
        }
    }
}

public class Component {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
}

public class Collider : Component {
}

public class Collision {
    public GameObject gameObject;
}

public class GUIText : Component {
    public string text = "";
}

public class GUITexture : Component {
    public Texture2D texture;
    public Rect pixelInset;

    public bool HitTest(Vector3 p) {
        return p.x >= pixelInset.x && p.x < pixelInset.x + pixelInset.width
            && p.y >= pixelInset.y && p.y < pixelInset.y + pixelInset.height;
    }
}

public class MonoBehaviour : Component {
    internal bool started;

    internal void Call(string methodName, object value) {
        var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // A missing method is skipped in silence, whereas Unity's SendMessage, with its default
        // options, logs an error when no behaviour of the object has it.
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
    }

    public void Invoke(string methodName, float time) {
        InvokeRepeating(methodName, time, 0);
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate) {
        Host.calls.Add(new Host.Pending { behaviour = this, method = methodName, due = Host.clock + time, repeat = repeatRate });
    }
}

/// <summary>The host's part: runs frames on the objects built so far.</summary>
public static class Host {
    internal class Pending { public MonoBehaviour behaviour; public string method; public double due; public float repeat; }

    internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static List<Pending> calls = new List<Pending>();
    internal static double clock;

    /// <summary>Start once on new behaviours, Update on active objects, then the due Invoke calls.</summary>
    public static void Frame(float length) {
        Time.deltaTime = length * Time.timeScale;
        clock += Time.deltaTime;
        foreach (var b in behaviours.ToArray()) {
            // Start runs here even on inactive objects, while Unity waits until the object is
            // active before calling Start.
            if (!b.started) {
                b.started = true;
                b.Call("Start", null);
            }
        }
        foreach (var b in behaviours.ToArray()) {
            if (b.gameObject.activeSelf) {
                b.Call("Update", null);
            }
        }
        foreach (var p in calls.ToArray()) {
            while (p.due <= clock && calls.Contains(p)) {
                p.behaviour.Call(p.method, null);
                if (p.repeat > 0) {
                    p.due += p.repeat;
                } else {
                    calls.Remove(p);
                }
            }
        }
    }

    /// <summary>An empty scene: no objects, no pending calls, no saved values.</summary>
    public static void Reset() {
        behaviours.Clear();
        calls.Clear();
        clock = 0;
        Time.timeScale = 1f;
        PlayerPrefs.values.Clear();
        Input.touches = new Touch[0];
        Input.mouseDown = Input.mouseUp = false;
    }
}
