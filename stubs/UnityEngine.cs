// Stand-in for the Unity engine (UnityEngine): a plain headless copy of the objects, components and
// services that the scripts call, run by PlayerLoop. Every object carries a RectTransform, as UI
// objects do; parents' rotation and scale are ignored. No rendering, no sound output.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Clones a GameObject with its children and copies of its components' fields; for a component,
        /// clones its object and returns the same component of the clone.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Clone(null);
            copy.name = source.name + "(Clone)";
            PlayerLoop.Activate(copy);
            if (original is GameObject)
                return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool mActiveSelf = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
            Register(new RectTransform());
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => mActiveSelf;
        public bool activeInHierarchy => mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            mActiveSelf = value;
            if (!wasActive && activeInHierarchy)
                PlayerLoop.Activate(this);
            else if (wasActive && !activeInHierarchy)
                PlayerLoop.Deactivate();
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Register(component);
            if (component is MonoBehaviour behaviour)
                PlayerLoop.Wake(behaviour);
            return component;
        }

        void Register(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            PlayerLoop.components.Add(component);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Tree())
                    yield return go;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { mActiveSelf = mActiveSelf };
            RectTransform from = (RectTransform)transform;
            RectTransform to = (RectTransform)copy.transform;
            to.SetParent(parent);
            to.position = from.position;
            to.rotation = from.rotation;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            for (int i = 1; i < components.Count; i++)
                copy.Register(components[i].Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Clone(to);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            // Fields are copied shallowly here, so a list or other reference field stays shared
            // with the original, and references to objects inside the copied hierarchy still point
            // at the originals; Unity's Instantiate gives the copy its own serialized values and
            // remaps such references.
            Component copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour behaviour)
                behaviour.awoken = behaviour.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

        /// <summary>
        /// Calls the method after time seconds of scaled time, even when this object is inactive then.
        /// </summary>
        public void Invoke(string methodName, float time) => PlayerLoop.Invoke(this, methodName, time);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        Transform mParent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        internal Transform parent => mParent;

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            mParent?.children.Remove(this);
            mParent = parent;
            parent?.children.Add(this);
            position = worldPosition;
        }

        public void Translate(Vector3 translation)
        {
            localPosition += rotation * translation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            // Here this is only the local x and y, while in Unity it is measured from the anchor
            // reference point, which this stub does not model.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first Camera in the component list, enabled or not and whatever its tag;
        /// Unity's Camera.main looks for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => (Camera)PlayerLoop.components.Find(component => component is Camera);

        /// <summary>
        /// Screen and world share units here.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Playback never ends here: isPlaying stays true until Stop, even for a clip that does not
        /// loop, whereas Unity turns it false when such a clip finishes.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, where Unity writes to its console and log file.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        static System.Random sRandom = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => sRandom.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)sRandom.NextDouble() * (maxInclusive - minInclusive);
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, P, O, L, K, U, I, H }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>
    /// Keys and touches are set by the host; a pressed key counts as down for that one frame.
    /// </summary>
    public static class Input
    {
        static HashSet<KeyCode> sHeld = new HashSet<KeyCode>();
        static HashSet<KeyCode> sPressed = new HashSet<KeyCode>();
        static List<Touch> sTouches = new List<Touch>();

        public static int touchCount => sTouches.Count;
        public static Touch GetTouch(int index) => sTouches[index];
        public static bool GetKey(KeyCode key) => sHeld.Contains(key) || sPressed.Contains(key);
        public static bool GetKeyDown(KeyCode key) => sPressed.Contains(key);

        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
                sHeld.Add(key);
            else
                sHeld.Remove(key);
        }

        public static void PressKey(KeyCode key) => sPressed.Add(key);

        public static void SetTouches(params Vector2[] positions)
        {
            sTouches.Clear();
            foreach (Vector2 position in positions)
                sTouches.Add(new Touch { position = position });
        }

        internal static void EndFrame() => sPressed.Clear();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent here adds no required component, while Unity adds
        /// it along with the script.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
