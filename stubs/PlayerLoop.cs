// Stand-in for the Unity engine's player loop, physics and scene loading (UnityEngine,
// UnityEngine.SceneManagement): the host calls PlayerLoop.Frame once a frame with that frame's time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        static List<Coroutine> sCoroutines = new List<Coroutine>();
        static List<(MonoBehaviour target, string method, double time)> sInvokes = new List<(MonoBehaviour, string, double)>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> sContacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        static double sTime;
        static double sFixedTime;
        static int sFrame;
        static bool sLoading;
        static bool sInFrame;
        static int sPendingScene = -1;

        /// <summary>
        /// The first object of this scene with that name, active or not.
        /// </summary>
        public static GameObject Find(string name) => objects.Find(go => go.name == name);

        /// <summary>
        /// Drops every object, coroutine, invoke, contact and tween.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            components.Clear();
            sCoroutines.Clear();
            sInvokes.Clear();
            sContacts.Clear();
            Tweener.KillAll();
        }

        /// <summary>
        /// Builds the scene through the builder that the host registered and starts it; inside a frame,
        /// this waits for the end of the frame.
        /// </summary>
        internal static void Load(int scene)
        {
            if (sInFrame)
            {
                sPendingScene = scene;
                return;
            }
            Clear();
            sLoading = true;
            SceneManagement.SceneManager.Build(scene);
            sLoading = false;
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour && !behaviour.awoken)
                    Wake(behaviour);
        }

        public static void Frame(float seconds)
        {
            sInFrame = true;
            float delta = seconds * Time.timeScale;
            sTime += delta;
            sFrame++;
            RunStarts();
            Time.deltaTime = Time.fixedDeltaTime;
            for (sFixedTime += delta; sFixedTime >= Time.fixedDeltaTime; sFixedTime -= Time.fixedDeltaTime)
            {
                SendAll("FixedUpdate");
                StepPhysics(Time.fixedDeltaTime);
            }
            Time.deltaTime = delta;
            RunStarts();
            SendAll("Update");
            foreach (Coroutine coroutine in sCoroutines.ToArray())
                if (coroutine.resumeFrame <= sFrame && coroutine.resumeTime <= sTime + 1e-9 && coroutine.owner.gameObject.activeInHierarchy && !Step(coroutine))
                    sCoroutines.Remove(coroutine);
            foreach (var invoke in sInvokes.ToArray())
            {
                if (invoke.time <= sTime + 1e-9)
                {
                    sInvokes.Remove(invoke);
                    Send(invoke.target, invoke.method);
                }
            }
            SendAll("LateUpdate");
            Tweener.UpdateAll(delta, seconds);
            Input.EndFrame();
            sInFrame = false;
            if (sPendingScene >= 0)
            {
                int scene = sPendingScene;
                sPendingScene = -1;
                Load(scene);
            }
        }

        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in root.Tree())
                foreach (Component component in go.components.ToArray())
                    if (component is MonoBehaviour behaviour)
                        Wake(behaviour);
        }

        /// <summary>
        /// Awake the first time a component is active in its hierarchy, then OnEnable.
        /// </summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (sLoading || !behaviour.gameObject.activeInHierarchy)
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.isActiveAndEnabled)
                Send(behaviour, "OnEnable");
        }

        internal static void Deactivate()
        {
            sCoroutines.RemoveAll(coroutine => !coroutine.owner.gameObject.activeInHierarchy);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            if (Step(coroutine))
                sCoroutines.Add(coroutine);
            return coroutine;
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            sInvokes.Add((target, method, sTime + delay));
        }

        /// <summary>
        /// Runs the coroutine to its next yield: null waits a frame, WaitForSeconds its scaled seconds.
        /// False once it has ended.
        /// </summary>
        static bool Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
                return false;
            coroutine.resumeFrame = sFrame + 1;
            coroutine.resumeTime = coroutine.routine.Current is WaitForSeconds wait ? sTime + wait.seconds : 0;
            return true;
        }

        static void RunStarts()
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken && !behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        static void SendAll(string message)
        {
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour && behaviour.started && behaviour.isActiveAndEnabled)
                    Send(behaviour, message);
        }

        /// <summary>
        /// Calls the named method, private ones too, when the component's class has it.
        /// </summary>
        static void Send(MonoBehaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!sMethods.TryGetValue((type, message), out MethodInfo method))
                sMethods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Bodies move by their velocity under gravity; then overlapping circles, one of them on a body,
        /// get OnTriggerEnter2D when they start to touch and OnTriggerStay2D while they go on touching.
        /// </summary>
        static void StepPhysics(float deltaTime)
        {
            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>().Where(body => body.gameObject.activeInHierarchy).ToArray())
            {
                // Gravity here is a fixed downward 9.81 scaled by gravityScale and applied to
                // every active body; drag and the body's type are not taken into account, unlike
                // Unity, where Physics2D.gravity sets gravity and kinematic or static bodies do
                // not fall.
                body.velocity += new Vector2(0, -9.81f) * (body.gravityScale * deltaTime);
                body.transform.position += (Vector3)(body.velocity * deltaTime);
            }
            CircleCollider2D[] colliders = components.OfType<CircleCollider2D>().Where(collider => collider.isActiveAndEnabled).ToArray();
            var contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    // Every overlapping pair gets trigger messages, with no check of isTrigger,
                    // and no pair is pushed apart; in Unity, trigger messages come only when at
                    // least one collider of the pair is a trigger, and other pairs collide
                    // instead.
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && Vector2.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                        contacts.Add((a, b));
                }
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in contacts)
            {
                string message = sContacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    Send(behaviour, message, b);
                foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    Send(behaviour, message, a);
            }
            // Pairs that stop touching are dropped here without any message, unlike Unity, which
            // sends OnTriggerExit2D to both sides when a trigger contact ends.
            sContacts = contacts;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static Dictionary<int, Action> sBuilders = new Dictionary<int, Action>();

        /// <summary>
        /// The host's builder of a scene, in place of a scene file.
        /// </summary>
        public static void Register(int sceneBuildIndex, Action build) => sBuilders[sceneBuildIndex] = build;

        public static void LoadScene(int sceneBuildIndex) => PlayerLoop.Load(sceneBuildIndex);

        internal static void Build(int sceneBuildIndex) => sBuilders[sceneBuildIndex]();
    }
}
