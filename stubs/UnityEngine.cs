// Stand-in for the Unity engine: only the members that the scripts in src/ and the console player
// in example/ call. It keeps the objects of the loaded level and prints each effect as it happens;
// the player runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
    public string name;
    static readonly List<Object> kept = new List<Object>();
    public static void DontDestroyOnLoad(Object target) { kept.Add(target); }
    public static bool IsKept(Object target) { return kept.Contains(target); }
}

public class GameObject : Object {
    // Every object of the loaded level, and the kept ones.
    public static readonly List<GameObject> all = new List<GameObject>();
    public readonly List<Component> components = new List<Component>();
    readonly GameObject parent;
    bool isActive;

    public GameObject(string name, GameObject parent = null, bool active = true) {
        this.name = name;
        this.parent = parent;
        isActive = active;
        all.Add(this);
    }
    public bool active {
        get { return isActive; }
        set {
            if (value != isActive) Console.WriteLine(name + (value ? " shown" : " hidden"));
            isActive = value;
        }
    }
    public bool activeInHierarchy { get { return isActive && (parent == null || parent.activeInHierarchy); } }
    public Animation animation { get { return GetComponent<Animation>(); } }
    string path { get { return parent == null ? name : parent.path + "/" + name; } }

    public T AddComponent<T>() where T : Component, new() {
        T c = new T();
        c.gameObject = this;
        components.Add(c);
        return c;
    }
    public T GetComponent<T>() where T : Component {
        return components.OfType<T>().FirstOrDefault();
    }
    // Calls the method on each component that has it; one that returns IEnumerator runs as a coroutine.
    public void SendMessage(string methodName) {
        // Unlike Unity, where SendMessage by default requires a receiver and logs an error when no
        // component has the method, this stub does nothing then.
        foreach (Component c in components.ToList()) {
            var method = c.GetType().GetMethod(methodName, Type.EmptyTypes);
            object result = method == null ? null : method.Invoke(c, null);
            if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
        }
    }
    // Shown objects only; "parent/child" names a child by its path.
    public static GameObject Find(string name) {
        return all.FirstOrDefault(o => o.activeInHierarchy && (o.path == name || o.path.EndsWith("/" + name)));
    }
}

public class Component : Object {
    public GameObject gameObject;
    public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture>(); } }
    public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
}

public class MonoBehaviour : Component {
    // Running coroutines with the game time at which each goes on.
    public static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines =
        new List<(MonoBehaviour, IEnumerator, float)>();

    public void StartCoroutine(IEnumerator routine) { Resume(this, routine); }
    static void Resume(MonoBehaviour owner, IEnumerator routine) {
        if (!routine.MoveNext()) return;
        float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        coroutines.Add((owner, routine, Time.time + wait));
    }
    // Goes on with each coroutine whose time has come, and drops those of objects no longer loaded.
    public static void RunCoroutines() {
        foreach (var c in coroutines.ToList()) {
            // A coroutine is dropped only once its object has left the level; Unity also stops
            // coroutines when their GameObject is deactivated, but here they go on while it is
            // hidden.
            if (!GameObject.all.Contains(c.owner.gameObject)) coroutines.Remove(c);
            else if (c.at <= Time.time) {
                coroutines.Remove(c);
                Resume(c.owner, c.routine);
            }
        }
    }
}

public class WaitForSeconds {
    public readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Texture : Object { }
public class Texture2D : Texture { }

public class GUITexture : Component {
    Texture shownTexture;
    public Rect pixelInset;
    public Texture texture {
        get { return shownTexture; }
        set {
            shownTexture = value;
            // This stub reads value.name, so setting a null texture throws, unlike Unity, where
            // null clears the texture.
            Console.WriteLine(gameObject.name + " texture " + value.name);
        }
    }
    public bool HitTest(Vector2 screenPosition) { return pixelInset.Contains(screenPosition); }
}

public class GUIText : Component {
    string shownText;
    public string text {
        get { return shownText; }
        set {
            shownText = value;
            Console.WriteLine(gameObject.name + " text \"" + value + "\"");
        }
    }
}

public class AudioSource : Component {
    public void Play() { Console.WriteLine(gameObject.name + " sound plays"); }
    public void Stop() { Console.WriteLine(gameObject.name + " sound stops"); }
}

public class Animation : Component {
    public void Play(string animation) { Console.WriteLine(gameObject.name + " animation " + animation); }
}

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) {
        this.x = x; this.y = y; this.width = width; this.height = height;
    }
    public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
    public bool Contains(Vector2 point) {
        return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }
}

public static class PlayerPrefs {
    static readonly Dictionary<string, int> values = new Dictionary<string, int>();
    public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
    public static void SetInt(string key, int value) { values[key] = value; }
    public static bool HasKey(string key) { return values.ContainsKey(key); }
    public static void DeleteAll() { values.Clear(); }
}

public enum RuntimePlatform { LinuxPlayer, Android }

public static class Application {
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    public static string loadedLevelName = "";
    // Set by LoadLevel; the player loads it at the end of the frame.
    public static string levelToLoad;
    public static bool hasQuit;
    public static void LoadLevel(string name) { levelToLoad = name; }
    public static void Quit() {
        Console.WriteLine("quit");
        hasQuit = true;
    }
    public static void OpenURL(string url) { Console.WriteLine("open " + url); }
}

public enum TouchPhase { Began, Ended }

public struct Touch {
    public TouchPhase phase;
    public Vector2 position;
}

public enum KeyCode { None, Escape }

public static class Input {
    // What the player presses this frame.
    public static Touch[] touches = new Touch[0];
    public static KeyCode keyDown;
    public static int touchCount { get { return touches.Length; } }
    public static Touch GetTouch(int index) { return touches[index]; }
    public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
}

public static class Time {
    static float scale = 1;
    // Game time, which the player advances by each frame's length times timeScale.
    public static float time;
    public static float timeScale {
        get { return scale; }
        set {
            scale = value;
            Console.WriteLine("timeScale " + value);
        }
    }
}

public static class Random {
    static readonly System.Random random = new System.Random();
    public static int Range(int min, int max) { return random.Next(min, max); }
}

public static class Debug {
    public static void Log(object message) { Console.WriteLine("log: " + message); }
}
}
