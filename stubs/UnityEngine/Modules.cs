// Stand-in for the Unity engine's modules that src/ calls: time, input, saved settings, scene loads,
// cameras, physics rays, animation and sound (which only keep what was asked), and the UI types.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity modules that the game code calls, as static state that a test host sets
    /// and reads back. Scene loads only record the requested scene index on Engine. Animation and
    /// sound keep lists and counters of what was asked of them, so tests can check those calls.
    /// </summary>
    public static class Time
    {
        public static float deltaTime, smoothDeltaTime, timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Reads what the host set; a name it has not set reads 0 or false.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touches = new Touch[0];

        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
        /// <summary>
        /// A button or axis name that is not set reads false or 0 here, while Unity throws for a
        /// name missing from its input settings.
        /// </summary>
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => pressed.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        /// <summary>
        /// GetAxis returns the set value with no smoothing, so both methods read the same; Unity
        /// smooths GetAxis.
        /// </summary>
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>Host: a key or button held or let go; it reads as down on the next frame only.</summary>
        public static void Set(string keyOrButton, bool down)
        {
            if (down && held.Add(keyOrButton)) pressed.Add(keyOrButton);
            if (!down) held.Remove(keyOrButton);
        }

        public static void SetKey(KeyCode key, bool down) => Set(key.ToString(), down);
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void SetTouches(params Touch[] now) => touches = now;
        internal static void EndFrame() => pressed.Clear();

        internal static void Clear()
        {
            held.Clear();
            pressed.Clear();
            axes.Clear();
            touches = new Touch[0];
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values live only in memory for the life of the process, while Unity's PlayerPrefs
        /// are stored on disk.
        /// </summary>
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        internal static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => floats[key] = value;
    }

    public class AsyncOperation
    {
        internal int scene;
        /// <summary>
        /// This starts false, so no scene is requested until allowSceneActivation is set to true;
        /// in Unity it starts true and the loaded scene activates by itself.
        /// </summary>
        bool allow;

        /// <summary>Letting the scene in is the load.</summary>
        public bool allowSceneActivation
        {
            get => allow;
            set
            {
                allow = value;
                if (value) Engine.requestedScene = scene;
            }
        }
    }

    public static class Application
    {
        public static string loadedLevelName => Engine.buildScenes[Engine.loadedScene];
        public static AsyncOperation LoadLevelAsync(int index) => new AsyncOperation { scene = index };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f, farClipPlane = 1000;

        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>The point z units in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.forward * position.z;
    }

    public class Animation : Behaviour
    {
        public readonly List<string> played = new List<string>(), queued = new List<string>();
        public bool isPlaying;

        /// <summary>The default clip is recorded as "".</summary>
        public void Play(string clip = "")
        {
            played.Add(clip);
            isPlaying = true;
        }

        public void PlayQueued(string clip) => queued.Add(clip);

        public void Stop()
        {
            isPlaying = false;
            queued.Clear();
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying, paused;
        public int plays;

        public void Play()
        {
            isPlaying = true;
            paused = false;
            plays++;
        }

        public void Pause() => isPlaying = !(paused = true);
        public void Stop() => isPlaying = paused = false;
    }

    public class Collider : Component
    {
        /// <summary>Rays treat the collider as a sphere of this radius.</summary>
        public float radius = 0.5f;
    }

    public class Collision { }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            var d = direction.normalized;
            foreach (var c in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()))
            {
                var to = c.transform.position - origin;
                var along = to.x * d.x + to.y * d.y + to.z * d.z;
                var miss = (to - d * along).magnitude;
                if (miss > c.radius) continue;
                var half = (float)Math.Sqrt(c.radius * c.radius - miss * miss);
                if (along + half < 0 || along - half > maxDistance) continue;
                hits.Add(new RaycastHit { collider = c, distance = Math.Max(0, along - half) });
            }
            return hits.ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Engine.buildScenes, sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.requestedScene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
