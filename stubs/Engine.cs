// Stand-in for the game engine (a host program, not rebuilt here): objects, components, script
// messages, coroutines, the frame loop and scene loading. It holds only what the scripts and the
// example host call; nothing is drawn.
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
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            // Only a GameObject can be queued here; a component passed in throws
            // InvalidCastException, unlike Unity, which removes just that component.
            Engine.destroyQueue.Add((GameObject)obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // The argument must be a component here, and a GameObject throws InvalidCastException,
            // unlike Unity, which accepts either.
            Transform root = ((Component)obj).transform;
            while (root.parent != null)
                root = root.parent;
            Engine.kept.Add(root);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject original works, and copied scripts are never added to
            // Engine.scripts, so they get no Awake, Start or Update, unlike clones in Unity.
            return (T)(Object)((GameObject)(Object)original).Copy(parent, original.name + "(Clone)");
        }

        // As in the engine, a destroyed object tests false.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool self = true;

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool active => activeInHierarchy;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(transform);
        }

        /// <summary>
        /// Hiding sends no OnDisable, unlike Unity, which sends it to each enabled script that
        /// becomes inactive.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            self = value;
            if (!was && activeInHierarchy)
                foreach (MonoBehaviour script in Engine.Scripts.Where(s => s.awoken && s.gameObject.IsIn(this) && s.gameObject.activeInHierarchy).ToList())
                    Engine.Send(script, "OnEnable");
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        // A script added here gets Awake and OnEnable once the scene that builds it is loaded.
        public T AddComponent<T>() where T : Component, new()
        {
            // A script added outside a scene build is never awoken, so it gets no Awake, Start or
            // Update, unlike Unity, which wakes it at once on an active object.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour script)
                Engine.scripts.Add(script);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal bool IsIn(GameObject ancestor)
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject == ancestor)
                    return true;
            return false;
        }

        internal GameObject Copy(Transform parent, string copyName)
        {
            GameObject copy = new GameObject(copyName) { self = self };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
                copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform, child.gameObject.name);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            // Local position and scale stay as they were, unlike Unity's parent setter, which
            // keeps the world position instead.
            set
            {
                (parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
                parentTransform = value;
                (value == null ? Engine.roots : value.children).Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Advance(coroutine);
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Coroutine coroutine = StartCoroutine((IEnumerator)method.Invoke(this, null));
            coroutine.methodName = methodName;
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal long resumeFrame;
        internal bool endOfFrame;
        internal AsyncOperation operation;
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, unlike Unity, where it is the measured time of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 1f / Engine.FramesPerSecond;
    }

    /// <summary>
    /// The host's side: it registers a builder for each scene, runs frames of fixed game time,
    /// presses buttons and holds keys.
    /// </summary>
    public static class Engine
    {
        public const int FramesPerSecond = 60;
        internal static long frame;
        public static bool quitRequested;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly HashSet<Transform> kept = new HashSet<Transform>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static KeyCode? heldKey;
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int pendingScene = -1;
        static AsyncOperation pendingOperation;

        /// <summary>The live scripts, in the order they were added.</summary>
        public static IEnumerable<MonoBehaviour> Scripts => scripts.Where(s => !s.destroyed);

        public static void RegisterScene(int buildIndex, Action build)
        {
            builders[buildIndex] = build;
        }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void Hold(KeyCode key)
        {
            heldKey = key;
        }

        /// <summary>A press reaches the listeners only while the button is shown and interactable.</summary>
        public static bool Press(UI.Button button)
        {
            if (!button || !button.gameObject.activeInHierarchy || !button.interactable)
                return false;
            Call(button.onClick.Invoke);
            return true;
        }

        /// <summary>Runs a handler as the engine runs scripts: an exception is logged and play goes on.</summary>
        public static void Call(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        public static void Frame()
        {
            frame++;
            foreach (MonoBehaviour script in Running().Where(s => !s.started).ToList())
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (MonoBehaviour script in Running().Where(s => s.started).ToList())
                if (script.gameObject.activeInHierarchy && !script.destroyed)
                    Send(script, "Update");
            Resume(false);
            Resume(true);
            heldKey = null;
            DestroyQueued();
            if (pendingScene >= 0)
            {
                Load();
                DestroyQueued();
            }
        }

        internal static AsyncOperation RequestScene(int buildIndex)
        {
            pendingScene = buildIndex;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        internal static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(Subtree);
        }

        static IEnumerable<GameObject> Subtree(Transform t)
        {
            return new[] { t.gameObject }.Concat(t.children.SelectMany(Subtree));
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return scripts.Where(s => s.awoken && !s.destroyed && s.gameObject.activeInHierarchy);
        }

        static void Load()
        {
            int index = pendingScene;
            AsyncOperation operation = pendingOperation;
            pendingScene = -1;
            foreach (Transform root in roots.Where(r => !kept.Contains(r)).ToList())
                Remove(root.gameObject);
            int first = scripts.Count;
            builders[index]();
            foreach (MonoBehaviour script in scripts.Skip(first).ToList())
            {
                script.awoken = true;
                Send(script, "Awake");
                Send(script, "OnEnable");
            }
            operation.isDone = true;
        }

        static void DestroyQueued()
        {
            foreach (GameObject g in destroyQueue.ToList())
                Remove(g);
            destroyQueue.Clear();
        }

        static void Remove(GameObject g)
        {
            if (g.destroyed)
                return;
            g.transform.parent = null;
            roots.Remove(g.transform);
            kept.Remove(g.transform);
            foreach (GameObject d in Subtree(g.transform))
            {
                d.destroyed = true;
                foreach (Component c in d.components)
                    c.destroyed = true;
            }
            scripts.RemoveAll(s => s.destroyed);
        }

        // Script messages are found by name, private or public, as the engine does; a Start that
        // returns IEnumerator runs as a coroutine.
        internal static void Send(MonoBehaviour script, string message)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null)
                return;
            Call(() =>
            {
                object result = method.Invoke(script, null);
                if (result is IEnumerator routine)
                    script.StartCoroutine(routine);
            });
        }

        internal static void Advance(Coroutine c)
        {
            bool more = false;
            Call(() => more = c.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            object yielded = c.routine.Current;
            c.endOfFrame = yielded is WaitForEndOfFrame;
            c.operation = yielded as AsyncOperation;
            c.resumeFrame = c.endOfFrame ? frame : frame + 1;
            if (yielded is WaitForSeconds wait)
                c.resumeFrame = frame + Math.Max(1, (long)Math.Ceiling(wait.seconds * FramesPerSecond - 1e-3));
        }

        // A hidden or destroyed object's coroutines end.
        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.Where(c => c.endOfFrame == endOfFrame).ToList())
            {
                if (!coroutines.Contains(c))
                    continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(c);
                else if (frame >= c.resumeFrame && (c.operation == null || c.operation.isDone))
                    Advance(c);
            }
        }

        static void Report(Exception e)
        {
            Debug.LogError(e);
            Console.Error.WriteLine(e);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A scene loads at the end of the current frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.RequestScene(sceneBuildIndex);
        }
    }
}
