// Stand-in for the Unity engine, not the engine itself: objects, components, behaviours and transforms, with only
// the members the game's scripts call and the few the host needs to build scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only the name with "(Clone)", the tag, the position and the rotation are copied, and an
        /// original that is not a GameObject throws here. Unity also copies every component and
        /// child, and it accepts components too.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        /// <summary>
        /// Anything but a GameObject throws an invalid cast here, whereas Unity would remove just
        /// that component or asset.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            GameObject gameObject = (GameObject)obj;
            Engine.Schedule(gameObject, Engine.After(t, delegate { Engine.Remove(gameObject); }), false);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";

        internal bool destroyed;

        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
                Engine.Stop(this, false);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(gameObject, Engine.After(time, delegate { Engine.Call(this, methodName); }), false);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Schedule(gameObject, routine, true);
        }
    }

    /// <summary>
    /// There is no hierarchy, so local and world values are the same. The game turns about one axis at a time,
    /// so the rotation is kept as Euler angles.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Vector3 localEulerAngles { get; set; }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = localEulerAngles }; }
            set { localEulerAngles = value.eulerAngles; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }
    }
}
