// Stand-in for the Unity engine, not the engine itself: the value types, components and statics that the game's
// scripts call (vectors, random numbers, time, mouse, rigidbodies, camera, audio, collisions, waits).
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// Holds the Euler angles it stands for.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }

        /// <summary>
        /// The upper bound is never returned, since NextDouble stays below 1, while Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Every frame lasts exactly 0.02 s here, while Unity reports the measured length of
            // the last frame.
            get { return 0.02f; }
        }
    }

    public static class Input
    {
        public static bool GetMouseButton(int button)
        {
            // Only the left button is modelled; every other button gives false.
            return button == 0 && Engine.mouseButton;
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Only AddForce or a direct set changes this velocity, since no gravity is applied, unlike
        /// a Unity Rigidbody, which uses gravity by default.
        /// </summary>
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public float mass { get; set; } = 1f;

        public void AddForce(float x, float y, float z)
        {
            velocity += new Vector3(x, y, z) * (Time.deltaTime / mass);
        }
    }

    public class Camera : Component
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>
        /// The loaded scene's camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject camera = Engine.objects.FirstOrDefault(o => o.tag == "MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Nothing is played; the clip's name goes into the host's log instead.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Engine.log.Add("sound " + clip.name);
        }
    }

    public class Collision
    {
        internal Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; private set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        private string shown = "";

        /// <summary>
        /// A change of text is what the screen shows, so it goes into the host's log.
        /// </summary>
        public string text
        {
            get { return shown; }
            set
            {
                if (value != shown)
                    Engine.log.Add(gameObject.name + ": " + value);
                shown = value;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is changed at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }
    }
}
