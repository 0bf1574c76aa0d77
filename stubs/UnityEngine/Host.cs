/*
 * Stand-in for the Unity engine's player loop (not Unity itself), and the one surface that is not
 * Unity's: the host (the example, the tests) registers and loads scenes, runs frames, queues
 * clicks and touches, sets the screen size and clears everything between runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s, so Time.deltaTime never varies, unlike Unity, where it
        /// is the measured length of the last frame.
        /// </summary>
        const float FrameTime = 0.02f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroying = new List<GameObject>();
        internal static string loading;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Vector2> clicks = new List<Vector2>(), touches = new List<Vector2>();
        static List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static int frame;

        /// <summary>
        /// Every object of the scene, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects => objects.ToList();

        public static void Register(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        /// <summary>
        /// Replaces the scene's objects (but those given to DontDestroyOnLoad) with a new build.
        /// </summary>
        public static void Load(string sceneName)
        {
            objects.Where(o => !Kept(o)).ToList().ForEach(Remove);
            scenes[sceneName]();
        }

        static bool Kept(GameObject o)
        {
            return o.kept || (o.transform.parent != null && Kept(o.transform.parent.gameObject));
        }

        public static void Screen(int width, int height)
        {
            Camera.pixelWidth = width;
            Camera.pixelHeight = height;
        }

        /// <summary>
        /// A mouse click at a screen point in pixels, in the next frame.
        /// </summary>
        public static void Click(Vector2 position)
        {
            clicks.Add(position);
        }

        /// <summary>
        /// A touch that begins at a screen point in pixels, seen through Input in the next frame.
        /// </summary>
        public static void Touch(Vector2 position)
        {
            touches.Add(position);
        }

        /// <summary>
        /// Runs the action in the next frame, after the coroutines (a plug-in's answer to the game).
        /// </summary>
        public static void Later(Action action)
        {
            later.Add(new KeyValuePair<int, Action>(frame, action));
        }

        /// <summary>
        /// Clears objects, saved values, time, input and the random seed.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroying.Clear();
            loading = null;
            clicks.Clear();
            touches.Clear();
            later.Clear();
            contacts.Clear();
            frame = 0;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
        }

        public static void Seconds(float seconds)
        {
            Frames((int)Math.Round(seconds / FrameTime));
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            frame++;
            Time.time = frame * FrameTime;
            Time.deltaTime = FrameTime;
            Input.touches = touches.Select(p => new Touch { phase = TouchPhase.Began, position = p }).ToList();
            touches.Clear();
            foreach (Vector2 click in clicks)
            {
                Vector2 point = Camera.main.ScreenToWorldPoint(click);
                // Every collider under the click gets OnMouseDown, unlike Unity, which sends it
                // only to the nearest collider under the mouse.
                Colliders().Where(c => c.Holds(point)).ToList().ForEach(c => Send(c.gameObject, "OnMouseDown"));
            }
            clicks.Clear();

            List<MonoBehaviour> scripts = Scripts();
            // Awake runs at the start of the next frame, unlike Unity, which calls it as soon as a
            // component is added to an active object or its scene loads.
            scripts.Where(Live).Where(b => !b.awoken).ToList().ForEach(b => { b.awoken = true; Call(b, "Awake"); });
            scripts.ForEach(b => { if (Live(b) && b.enabled && !b.started) { b.started = true; Call(b, "Start"); } });
            scripts.ForEach(b => { if (Live(b) && b.enabled && b.started) Call(b, "Update"); });
            foreach (MonoBehaviour b in Scripts())
            {
                if (!Live(b))
                {
                    b.coroutines.Clear();
                }
                foreach (Coroutine c in b.coroutines.ToList())
                {
                    if (c.ranFrame < frame && Time.time >= c.resumeAt - 0.0001f)
                    {
                        Step(b, c);
                    }
                }
                foreach (KeyValuePair<float, string> call in b.invokes.Where(i => Time.time >= i.Key - 0.0001f).ToList())
                {
                    b.invokes.Remove(call);
                    Call(b, call.Value);
                }
            }
            List<KeyValuePair<int, Action>> answers = later.Where(a => a.Key < frame).ToList();
            later.RemoveAll(answers.Contains);
            answers.ForEach(a => a.Value());
            scripts.ForEach(b => { if (Live(b) && b.enabled && b.started) Call(b, "LateUpdate"); });

            Physics();
            destroying.ToList().ForEach(Remove);
            destroying.Clear();
            if (loading != null)
            {
                string scene = loading;
                loading = null;
                Load(scene);
            }
        }

        /// <summary>
        /// Moves Dynamic bodies under gravity and Kinematic ones by their velocity, then reports
        /// trigger contacts that begin and end between colliders, one of which has a body.
        /// </summary>
        static void Physics()
        {
            // Bodies move once per frame and FixedUpdate is never called, unlike Unity, which
            // steps 2D physics on a fixed timestep and calls FixedUpdate there.
            foreach (Rigidbody2D rb in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
            {
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    rb.velocity.y -= 9.81f * rb.gravityScale * FrameTime;
                }
                if (rb.bodyType != RigidbodyType2D.Static)
                {
                    rb.transform.position += (Vector3)rb.velocity * FrameTime;
                }
            }
            List<BoxCollider2D> colliders = Colliders();
            HashSet<BoxCollider2D> bodies = colliders.Where(c => c.GetComponent<Rigidbody2D>() != null).ToHashSet();
            contacts.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if (!bodies.Contains(a) && !bodies.Contains(b))
                    {
                        continue;
                    }
                    bool touching = a.Overlaps(b);
                    if (touching != contacts.Contains((a, b)))
                    {
                        // Any overlap is sent as a trigger message, unlike Unity, which sends
                        // OnTriggerEnter2D and OnTriggerExit2D only when one collider is a trigger
                        // and sends collision messages otherwise.
                        string message = touching ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                        if (touching)
                        {
                            contacts.Add((a, b));
                        }
                        else
                        {
                            contacts.Remove((a, b));
                        }
                        Send(a.gameObject, message, b);
                        Send(b.gameObject, message, a);
                    }
                }
            }
        }

        internal static List<BoxCollider2D> Colliders()
        {
            return objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>()).Where(c => c != null && c.enabled).ToList();
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour b)
        {
            return b.gameObject.activeInHierarchy;
        }

        static void Remove(GameObject o)
        {
            o.transform.children.ToList().ForEach(c => Remove(c.gameObject));
            o.transform.parent?.children.Remove(o.transform);
            o.destroyed = true;
            objects.Remove(o);
        }

        /// <summary>
        /// Runs a coroutine on to its next yield: null waits a frame, WaitForSeconds its seconds.
        /// </summary>
        internal static void Step(MonoBehaviour b, Coroutine c)
        {
            c.ranFrame = frame;
            bool more = false;
            if (!c.stopped)
            {
                try
                {
                    more = c.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
            }
            if (more && !c.stopped)
            {
                c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : FrameTime / 2);
            }
            else
            {
                b.coroutines.Remove(c);
            }
        }

        static void Send(GameObject o, string message, params object[] args)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (o.activeInHierarchy)
                {
                    Call(b, message, args);
                }
            }
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
