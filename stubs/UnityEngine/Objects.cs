// Stand-in for the Unity engine, not Unity: objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            // Child objects are not copied, unlike Unity, which clones the whole hierarchy under
            // the original.
            source.components.Skip(1).ToList().ForEach(c => copy.Add((Component)c.MemberwiseClone()));
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf)
            {
                (component as MonoBehaviour)?.Call("Awake");
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeSelf);

        /// <summary>
        /// A message that no script handles is silently ignored, while Unity by default reports an
        /// error when a message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value) => components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call(methodName, value));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? GameObject.all
            .Where(o => o.transform.parent == transform).Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        public Vector3 localScale = new(1, 1, 1);
        public Quaternion rotation;
        public Transform parent;

        public Vector3 position
        {
            // Ignores the parent's rotation and scale, which Unity applies when combining
            // positions.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        internal void Call(string method, object value = null)
        {
            var found = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                found?.Invoke(this, found.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> values = new();

        public void SetTrigger(string name) => values[name] = true;

        public void SetBool(string name, bool value) => values[name] = value;

        public bool GetBool(string name) => values.GetValueOrDefault(name);
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.all.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Only offsets the point by the camera's position, with no projection, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 point) => new(point.x + transform.position.x, point.y + transform.position.y, 0);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
