// A plain stand-in for Unity's scene objects and components: there is no hierarchy, so an object is
// active in the hierarchy when it is active itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in Application.scene)
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.components)
                    {
                        if (type.IsInstanceOfType(c))
                            return c;
                    }
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Application.scene.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return active; }
        }

        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable is called on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T found)
                    return found;
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            return Application.scene.Find(g => g.active && g.name == name);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        private Vector3 angles;

        // Unity keeps Euler angles between 0 and 360.
        public Vector3 localEulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        /// <summary>
        /// Adds the angles to the Euler angles. Unity's Rotate turns about the object's own axes,
        /// which can give other angles when more than one axis turns.
        /// </summary>
        public void Rotate(float x, float y, float z)
        {
            localEulerAngles = new Vector3(angles.x + x, angles.y + y, angles.z + z);
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")";
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            // A name never set gives 0 with no warning. Unity's Animator takes parameters from its
            // controller and warns about unknown names.
            return floats.GetValueOrDefault(name);
        }
    }

    public class AudioSource : Component
    {
        // There is no sound device: the console says what played.
        public void Play()
        {
            Debug.Log("Sound: " + gameObject.name + " plays");
        }
    }
}
