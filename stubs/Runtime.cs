// Stand-in for the rest of the Unity engine (UnityEngine) that the scripts use: time, input set by the
// host, screen, log, saved keys kept in memory, cameras, audio that plays nothing, renderers and assets
// that only keep their values, gizmos and the application's requests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.deltaTime;
        /// <summary>
        /// This returns the frame's delta time, unlike Unity, where fixedDeltaTime is its own fixed
        /// step, kept apart from the frame rate.
        /// </summary>
        public static float fixedDeltaTime => Engine.deltaTime;
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { UpArrow, Alpha4, Alpha6, Alpha8, Keypad4, Keypad6, Keypad8 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Held buttons and keys are set by the host; Down and Up hold for the frame after a change.</summary>
    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<int> mouse = new HashSet<int>(), mouseBefore = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static bool GetMouseButtonDown(int button) => mouse.Contains(button) && !mouseBefore.Contains(button);
        public static bool GetMouseButtonUp(int button) => !mouse.Contains(button) && mouseBefore.Contains(button);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && keysBefore.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        internal static void EndFrame()
        {
            mouseBefore.Clear(); mouseBefore.UnionWith(mouse);
            keysBefore.Clear(); keysBefore.UnionWith(keys);
            axes.Clear();
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touchList.Count; i++) touchList[i] = new Touch { fingerId = touchList[i].fingerId, position = touchList[i].position, phase = TouchPhase.Stationary };
        }

        internal static void Clear()
        {
            touchList.Clear(); mouse.Clear(); mouseBefore.Clear(); keys.Clear(); keysBefore.Clear(); axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// The message is wrapped in an exception, added to Engine.errors and written to standard
        /// error, where Unity logs a plain error message.
        /// </summary>
        public static void LogError(object message) => LogException(new Exception(message.ToString()));
        public static void LogException(Exception exception)
        {
            Engine.errors.Add(exception);
            Console.Error.WriteLine(exception);
        }
    }

    /// <summary>Saved keys, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, since nothing here ends the clip; in Unity it turns
        /// false when the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX, flipY;
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>No trail is drawn here, so there is nothing to clear.</summary>
        public void Clear() { }
    }

    public class Animator : Behaviour { }

    public static class Shader
    {
        public static void WarmupAllShaders() { }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Only the latest sphere is kept, so each call replaces the one before it, while Unity
        /// draws every sphere requested in the frame.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) => Engine.gizmo = (center, radius, color);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.openedUrl = url;
        public static void Quit() => Engine.quit = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
