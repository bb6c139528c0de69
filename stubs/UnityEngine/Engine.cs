// Stand-in for the game engine: the engine's loop, keys, time, log, quitting and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part: lays scenes out and runs the scripts frame by frame.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// The scenes in build order, each laying its objects out.
        /// </summary>
        public static List<Action> scenes = new();
        public static readonly List<GameObject> objects = new();
        internal static readonly List<GameObject> destroyed = new();
        internal static KeyCode[] held = { };
        internal static int activeScene;
        internal static int? pendingScene;
        internal static bool inFrame;
        static double time;
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new();
        static readonly HashSet<MonoBehaviour> started = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double wake)> waiting = new();

        internal static void Load(int sceneBuildIndex)
        {
            objects.Clear();
            destroyed.Clear();
            contacts.Clear();
            started.Clear();
            waiting.Clear();
            pendingScene = null;
            activeScene = sceneBuildIndex;
            scenes[sceneBuildIndex]();
        }

        /// <summary>
        /// One frame of Time.deltaTime with the keys held: Start, FixedUpdate, contacts, Update,
        /// coroutines whose wait is over, then destroys and a scene load asked for.
        /// </summary>
        public static void Frame(params KeyCode[] held)
        {
            Engine.held = held;
            inFrame = true;
            time += Time.deltaTime;
            Send("Start");
            Send("FixedUpdate");
            Contacts();
            Send("Update");
            foreach (var wait in waiting.ToList())
            {
                if (wait.wake <= time && wait.owner.gameObject.live)
                {
                    waiting.Remove(wait);
                    Resume(wait.owner, wait.routine);
                }
            }
            foreach (var gameObject in destroyed)
                Remove(gameObject);
            destroyed.Clear();
            inFrame = false;
            if (pendingScene is int scene)
                Load(scene);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (var child in gameObject.transform.children.ToList())
                Remove(child.gameObject);
            gameObject.transform.SetParent(null);
        }

        // Start goes once to each script.
        static void Send(string message)
        {
            foreach (var script in objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
            {
                if (script.enabled && script.gameObject.live && (message != "Start" || started.Add(script)))
                    Send(script, message);
            }
        }

        static void Send(MonoBehaviour script, string message, params object[] parameters)
        {
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, parameters);
        }

        // Boxes that touch or overlap are in contact.
        static void Contacts()
        {
            var boxes = objects.Where(o => o.live).SelectMany(o => o.GetComponents<BoxCollider2D>()).Where(b => b.enabled).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();
            for (var i = 0; i < boxes.Count; i++)
            {
                for (var j = i + 1; j < boxes.Count; j++)
                {
                    Vector3 gap = boxes[i].transform.position - boxes[j].transform.position;
                    if (Math.Abs(gap.x) <= (boxes[i].size.x + boxes[j].size.x) / 2 && Math.Abs(gap.y) <= (boxes[i].size.y + boxes[j].size.y) / 2)
                        touching.Add((boxes[i], boxes[j]));
                }
            }
            foreach (var pair in touching)
                Contact(pair, contacts.Contains(pair) ? "Stay2D" : "Enter2D");
            foreach (var pair in contacts.Where(pair => !touching.Contains(pair)))
                Contact(pair, "Exit2D");
            contacts = touching;
        }

        static void Contact((BoxCollider2D a, BoxCollider2D b) pair, string when)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self.gameObject.live)
                    continue;
                bool trigger = self.isTrigger || other.isTrigger;
                foreach (var script in self.gameObject.GetComponents<MonoBehaviour>())
                    Send(script, (trigger ? "OnTrigger" : "OnCollision") + when, trigger ? other : new Collision2D { gameObject = other.gameObject, collider = other });
            }
        }
    }

    /// <summary>
    /// The keys the scripts read.
    /// </summary>
    public enum KeyCode
    {
        Backspace,
        Space,
        Escape,
        Alpha1,
        Alpha2,
        Alpha3,
        Keypad1,
        Keypad2,
        Keypad3,
        D,
        Q,
        R,
        LeftArrow,
        RightArrow,
    }

    /// <summary>
    /// Frame time.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    /// <summary>
    /// The keys held during this frame.
    /// </summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.held.Contains(key);
        }
    }

    /// <summary>
    /// Writes to standard output.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Quit raises quitting and leaves ending the process to the host.
    /// </summary>
    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene.
    /// </summary>
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>
    /// Loads scenes from Engine.scenes; a load asked during a frame is done at its end.
    /// </summary>
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.scenes.Count;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.inFrame)
                Engine.pendingScene = sceneBuildIndex;
            else
                Engine.Load(sceneBuildIndex);
        }
    }
}
