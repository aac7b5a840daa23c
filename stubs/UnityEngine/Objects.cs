// A plain stand-in for the Unity engine, written from this project's callers: not the engine.
// Objects, components and behaviours; SceneManager runs their frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies a prefab into the scene: fields that pointed at the prefab's own object or
        /// components point at the copy's.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.transform.localScale = original.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            var copies = new Dictionary<object, object> { [original] = copy, [original.transform] = copy.transform };
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                copies[component] = component.CopyTo(copy);
            }
            foreach (var component in copy.components)
            {
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.GetValue(component) is object value && copies.TryGetValue(value, out var mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                }
            }
            SceneManager.Add(copy);
            return copy;
        }

        /// <summary>Removes the object when the frame ends, or t seconds from now; the earliest time wins.</summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            obj.destroyAt = System.Math.Min(obj.destroyAt, Time.timeSinceLevelLoad + t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal float destroyAt = float.PositiveInfinity;
        internal bool inScene;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>The first active object of the scene with that name, or null.</summary>
        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (inScene && component is MonoBehaviour behaviour)
            {
                SceneManager.Send(behaviour, "Awake");
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal virtual Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            owner.components.Add(copy);
            return copy;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Follows the parent's position, where there is a parent.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>Moves along the object's own axes, turned by its rotation.</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<(IEnumerator routine, float resumeAt, int frame)> routines = new List<(IEnumerator, float, int)>();

        internal override Component CopyTo(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CopyTo(owner);
            copy.started = false;
            copy.routines = new List<(IEnumerator, float, int)>();
            return copy;
        }

        /// <summary>Runs the routine to its first yield now; RunCoroutines takes it on from there.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = (routine.Current as WaitForSeconds)?.seconds ?? 0f;
                routines.Add((routine, Time.timeSinceLevelLoad + wait, Time.frameCount));
            }
        }

        /// <summary>Goes on with each routine whose wait is over, on a later frame than its last step.</summary>
        internal void RunCoroutines()
        {
            foreach (var step in routines.Where(r => r.frame < Time.frameCount && r.resumeAt <= Time.timeSinceLevelLoad).ToList())
            {
                routines.Remove(step);
                StartCoroutine(step.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }
}
