// A plain stand-in for the Unity engine, written from this project's callers: not the engine.
// Holds the scene's objects and runs their frames; the host registers the scenes' builders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Networking;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool inFrame;
        static string pending;

        public static string activeScene { get; private set; }
        public static IReadOnlyList<GameObject> sceneObjects => objects;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Removes every object and runs the scene's builder; during a frame, when it ends.</summary>
        public static void LoadScene(string sceneName)
        {
            if (inFrame)
            {
                pending = sceneName;
            }
            else if (!builders.TryGetValue(sceneName, out var build))
            {
                Debug.Log("No scene named " + sceneName);
            }
            else
            {
                // Outside a frame the new scene is built before this call returns. In Unity,
                // LoadScene completes on a later frame.
                objects.ToList().ForEach(Remove);
                touching.Clear();
                Time.timeSinceLevelLoad = 0;
                activeScene = sceneName;
                build();
            }
        }

        /// <summary>Puts an object into the scene; its behaviours get Awake.</summary>
        public static void Add(GameObject obj)
        {
            objects.Add(obj);
            obj.inScene = true;
            foreach (var behaviour in obj.GetComponents<MonoBehaviour>())
            {
                Send(behaviour, "Awake");
            }
        }

        /// <summary>
        /// One frame with these keys held: Start where due, FixedUpdate, contacts, Update and
        /// coroutines, then the removals and scene load that it asked for.
        /// </summary>
        public static void Frame(float deltaTime, params KeyCode[] held)
        {
            inFrame = true;
            Time.deltaTime = deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            Time.frameCount++;
            Input.Hold(held);
            var live = objects.ToList();
            var behaviours = live.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started && Active(b.gameObject)))
            {
                behaviour.started = true;
                (behaviour as NetworkBehaviour)?.OnStartLocalPlayer();
                Send(behaviour, "Start");
            }
            // Each behaviour gets exactly one FixedUpdate per frame here, whatever deltaTime is.
            // Unity runs FixedUpdate on its own fixed timestep, zero or several times per frame.
            behaviours.ForEach(b => Send(b, "FixedUpdate"));
            Contacts(live);
            behaviours.ForEach(b => Send(b, "Update"));
            behaviours.Where(b => Active(b.gameObject)).ToList().ForEach(b => b.RunCoroutines());
            objects.Where(o => o.destroyAt <= Time.timeSinceLevelLoad).ToList().ForEach(Remove);
            inFrame = false;
            if (pending != null)
            {
                var sceneName = pending;
                pending = null;
                LoadScene(sceneName);
            }
        }

        static bool Active(GameObject obj) => obj.inScene && obj.activeSelf;

        /// <summary>Calls the behaviour's method of that name, private or not, as the engine's messages do.</summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            // A behaviour on an inactive object gets no message. One added while inactive
            // therefore never receives Awake later, unlike Unity, which calls Awake when the
            // object is first activated.
            if (Active(behaviour.gameObject))
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        static void Send(GameObject obj, string message, object arg)
        {
            foreach (var behaviour in obj.GetComponents<MonoBehaviour>())
            {
                Send(behaviour, message, arg);
            }
        }

        static void Remove(GameObject obj)
        {
            foreach (var behaviour in obj.GetComponents<MonoBehaviour>())
            {
                Send(behaviour, "OnDestroy");
            }
            obj.inScene = false;
            objects.Remove(obj);
        }

        /// <summary>
        /// Where a trigger takes part, both get OnTriggerEnter2D as an overlap begins,
        /// OnTriggerStay2D each frame of it and OnTriggerExit2D as it ends; else both get
        /// OnCollisionEnter2D as it begins.
        /// </summary>
        static void Contacts(List<GameObject> live)
        {
            var colliders = live.Where(Active).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!Overlap(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool begins = !touching.Contains((a, b));
                    // Contacts here need no Rigidbody2D, unlike Unity, where at least one of the
                    // pair must have one. Solid pairs get only OnCollisionEnter2D, never the Stay
                    // or Exit messages that Unity also sends.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (begins)
                        {
                            Both(a, b, "OnTriggerEnter2D");
                        }
                        Both(a, b, "OnTriggerStay2D");
                    }
                    else if (begins)
                    {
                        Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            foreach (var (a, b) in touching.Except(now).Where(p => p.Item1.isTrigger || p.Item2.isTrigger))
            {
                Both(a, b, "OnTriggerExit2D");
            }
            touching = now;
        }

        static void Both(Collider2D a, Collider2D b, string message)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 distance = a.transform.position - b.transform.position, sizeA = Size(a), sizeB = Size(b);
            return Math.Abs(distance.x) * 2 < sizeA.x + sizeB.x && Math.Abs(distance.y) * 2 < sizeA.y + sizeB.y;
        }

        static Vector3 Size(Collider2D c) =>
            new Vector3(Math.Abs(c.size.x * c.transform.localScale.x), Math.Abs(c.size.y * c.transform.localScale.y));
    }
}
