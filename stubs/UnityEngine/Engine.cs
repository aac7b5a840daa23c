// A plain stand-in for the Unity engine, written from this project's callers: not the engine.
// No drawing, sound or network traffic: the components below only keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space, R
    }

    /// <summary>The keys that the host holds this frame, and those it held the frame before.</summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    /// <summary>Kept in memory for as long as the program runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key) => floats.TryGetValue(key, out var value) ? value : 0f;
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static void DeleteAll() => floats.Clear();
    }

    public static class Application
    {
        public static bool quitRequested { get; private set; }

        public static void Quit() => quitRequested = true;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Component
    {
        public string lastTrigger;

        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip lastClip;

        public void PlayOneShot(AudioClip clip) => lastClip = clip;
    }

    /// <summary>A box of the given size, scaled by its object's localScale.</summary>
    public class Collider2D : Component
    {
        public Vector3 size = new Vector3(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Set by the host: whether this process runs the server, as a host does.</summary>
    public static class NetworkServer
    {
        public static bool active;
    }

    /// <summary>This one process is the local player: OnStartLocalPlayer runs just before Start.</summary>
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer => NetworkServer.active;

        public virtual void OnStartLocalPlayer()
        {
        }
    }
}
