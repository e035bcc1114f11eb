// Stand-in for the Unity engine, not the engine itself: the host side that holds the loaded scene, builds scenes
// registered by the host, runs 0.02 s frames (Start, FixedUpdate, Update, then coroutines, invokes, delayed
// destroys and tweens, then rigidbodies), delivers the collisions the host names and keeps what the screen showed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The objects of the loaded scene.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// What the player would have seen and heard since the host last cleared it: "scene NAME",
        /// "NAME: text" and "sound NAME".
        /// </summary>
        public static readonly List<string> log = new List<string>();

        public static bool mouseButton;

        internal static string nextScene;

        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        private static readonly List<Routine> routines = new List<Routine>();

        private static int frame;

        private class Routine
        {
            public GameObject owner;
            public IEnumerator steps;
            public bool stopsWhenInactive;
            public bool stopped;
            public int due;
        }

        public static void Register(string scene, Action build)
        {
            builders[scene] = build;
        }

        /// <summary>
        /// Destroys every object of the old scene, with its coroutines, invokes and tweens, and builds the new one.
        /// </summary>
        public static void Load(string scene)
        {
            Action build = builders[scene];
            foreach (GameObject gameObject in objects)
                gameObject.destroyed = true;
            objects.Clear();
            routines.Clear();
            nextScene = null;
            log.Add("scene " + scene);
            build();
        }

        public static void Frame()
        {
            frame++;
            Send("Start");
            Send("FixedUpdate");
            Send("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.stopped && routine.due <= frame)
                    Step(routine);
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                Rigidbody body = gameObject.GetComponent<Rigidbody>();
                if (body != null && gameObject.activeSelf)
                    gameObject.transform.position += body.velocity * Time.deltaTime;
            }
            if (nextScene != null)
                Load(nextScene);
        }

        /// <summary>
        /// The body touches the other object: every OnCollisionEnter of the body's behaviours is called.
        /// </summary>
        public static void Collide(GameObject body, GameObject other)
        {
            if (!body.activeSelf)
                return;
            foreach (MonoBehaviour behaviour in body.GetComponents<MonoBehaviour>())
                Call(behaviour, "OnCollisionEnter", new Collision(other));
        }

        private static void Send(string message)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                {
                    if (!gameObject.activeSelf || gameObject.destroyed)
                        continue;
                    if (message == "Start" ? behaviour.started : !behaviour.started)
                        continue;
                    behaviour.started = true;
                    Call(behaviour, message);
                }
            }
        }

        /// <summary>
        /// Calls a message or invoked method by name, private too, and runs it as a coroutine when it returns one.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string name, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            IEnumerator routine = method.Invoke(behaviour, arguments) as IEnumerator;
            if (routine != null)
                behaviour.StartCoroutine(routine);
        }

        internal static IEnumerator After(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        /// <summary>
        /// Runs the routine at once up to its first yield, then again each time its wait is over.
        /// </summary>
        internal static void Schedule(GameObject owner, IEnumerator steps, bool stopsWhenInactive)
        {
            Routine routine = new Routine { owner = owner, steps = steps, stopsWhenInactive = stopsWhenInactive };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext() || routine.stopped)
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.due = frame + (wait == null ? 1 : Math.Max(1, (int)Math.Round(wait.seconds / Time.deltaTime)));
        }

        /// <summary>
        /// Deactivation stops only the owner's coroutines; destruction stops all that it owns.
        /// </summary>
        internal static void Stop(GameObject owner, bool all)
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner == owner && (all || routine.stopsWhenInactive))
                {
                    routine.stopped = true;
                    routines.Remove(routine);
                }
            }
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            Stop(gameObject, true);
        }
    }
}
