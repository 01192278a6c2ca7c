// A plain stand-in for the Unity engine: its frame loop, keys, scenes and a plain 2D contact
// model, written from what src/ and the host call. It draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, E, Space, LeftArrow, RightArrow, Keypad5
    }

    public static class Time
    {
        internal static int frameCount;
        /// <summary>
        /// deltaTime is fixed at 1/60 here, whereas in Unity it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float time => frameCount * deltaTime;
    }

    public static class Input
    {
        internal static ISet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);

        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal")
            {
                throw new ArgumentException("Input axis " + axisName + " is not set up");
            }
            // This stub returns -1, 0 or 1 at once. Unity's default Horizontal axis eases toward
            // these values over several frames.
            bool right = held.Contains(KeyCode.D) || held.Contains(KeyCode.RightArrow);
            bool left = held.Contains(KeyCode.A) || held.Contains(KeyCode.LeftArrow);
            return (right ? 1 : 0) - (left ? 1 : 0);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.Quit = true;
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(Engine.Scenes.FindIndex(s => s.name == name));
    }

    namespace SceneManagement
    {
        public struct Scene
        {
            public int buildIndex;
            public string name;
        }

        public static class SceneManager
        {
            public static int sceneCountInBuildSettings => Engine.Scenes.Count;
            public static Scene GetActiveScene() => new Scene { buildIndex = Engine.active, name = Engine.Scenes[Engine.active].name };
            public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        }
    }

    // What the engine does around the scripts: the build list of scenes, each made by host code,
    // and frames at a fixed step.
    public static class Engine
    {
        public const float Gravity = 9.81f;
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool Quit;
        internal static int active, pending = -1;
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void Load(int index)
        {
            Objects.Clear();
            invokes.Clear();
            contacts.Clear();
            pending = -1;
            active = index;
            Scenes[index].build();
        }

        // One frame with these keys held: Awake and Start where they are due, physics and contacts,
        // Update, due Invokes, LateUpdate, then a scene load asked for during the frame.
        public static void Frame(IEnumerable<KeyCode> keys)
        {
            Input.previous = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            List<MonoBehaviour> behaviours = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake", null);
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start", null);
            }
            Physics();
            behaviours.ForEach(b => Send(b, "Update", null));
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                Send(due.target, due.method, null);
            }
            behaviours.ForEach(b => Send(b, "LateUpdate", null));
            Time.frameCount++;
            if (pending >= 0)
            {
                Load(pending);
            }
        }

        // The scripts' message methods are private, so they are found by name.
        private static void Send(MonoBehaviour b, string message, object argument)
        {
            MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
        }

        private static void SendAll(GameObject o, string message, object argument)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
            {
                Send(b, message, argument);
            }
        }

        private static float Bottom(BoxCollider2D c) => c.transform.position.y - c.size.y / 2;

        private static bool Touch(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) <= (a.size.x + b.size.x) / 2 + 0.001f && Math.Abs(p.y - q.y) <= (a.size.y + b.size.y) / 2 + 0.001f;
        }

        // Gravity and velocity move each body; a body coming down through the top of a solid
        // collider rests on it. Then each touching pair of colliders gets its messages.
        private static void Physics()
        {
            List<BoxCollider2D> colliders = Objects.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            // Unlike Unity's 2D physics, this stub stops bodies only when they land on a solid
            // top, never from the side. It steps once per rendered frame rather than on Unity's
            // fixed 0.02 s step, and it never sends OnCollisionExit2D.
            foreach (Rigidbody2D body in Objects.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                body.velocity.y -= Gravity * Time.deltaTime;
                BoxCollider2D own = colliders.FirstOrDefault(c => c.gameObject == body.gameObject && !c.isTrigger);
                float bottom = own == null ? 0 : Bottom(own);
                body.transform.position += new Vector3(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0);
                if (own == null || body.velocity.y > 0)
                {
                    continue;
                }
                foreach (BoxCollider2D c in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger))
                {
                    float top = Bottom(c) + c.size.y;
                    if (bottom >= top - 0.001f && Bottom(own) < top && Math.Abs(own.transform.position.x - c.transform.position.x) < (own.size.x + c.size.x) / 2)
                    {
                        body.transform.position += new Vector3(0, top - Bottom(own), 0);
                        body.velocity.y = 0;
                    }
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject != colliders[j].gameObject && Touch(colliders[i], colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                bool stay = contacts.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    SendAll(a.gameObject, stay ? "OnTriggerStay2D" : "OnTriggerEnter2D", b);
                    SendAll(b.gameObject, stay ? "OnTriggerStay2D" : "OnTriggerEnter2D", a);
                }
                else
                {
                    SendAll(a.gameObject, stay ? "OnCollisionStay2D" : "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    SendAll(b.gameObject, stay ? "OnCollisionStay2D" : "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                SendAll(a.gameObject, "OnTriggerExit2D", b);
                SendAll(b.gameObject, "OnTriggerExit2D", a);
            }
            contacts = now;
        }
    }
}
