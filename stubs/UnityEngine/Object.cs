// A plain stand-in for the Unity engine, not the engine: the scene's objects, their components
// and their transforms, with only the members that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object (or a component of one) counts as false.
        public static implicit operator bool(Object o)
        {
            // Only the bool conversion is defined here, not ==, so unlike Unity a destroyed object
            // still compares unequal to null and ?. still reaches it.
            return o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);
        }

        // Copies a prefab or scene object with its components (not its children).
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject from = original as GameObject;
            GameObject copy = new GameObject(from.name + "(Clone)");
            foreach (Component c in from.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        public static void Destroy(Object o)
        {
            // Takes effect at once, while Unity's Destroy waits until the end of the current
            // frame.
            o.destroyed = true;
            if (o is GameObject g)
            {
                g.transform.SetParent(null);
                foreach (Transform child in g.transform)
                {
                    Destroy(child.gameObject);
                }
                GameObject.all.Remove(g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        // Components of the active objects in the scene.
        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes; unlike Unity, no OnEnable or OnDisable is sent.
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        // Unity's rule: "/A/B" starts at a root object, a bare name is looked for anywhere; only
        // active objects are found.
        public static GameObject Find(string path)
        {
            string[] names = path.TrimStart('/').Split('/');
            foreach (GameObject g in all.Where(g => g.activeInHierarchy))
            {
                Transform t = g.transform;
                int i = names.Length - 1;
                while (i >= 0 && t != null && t.name == names[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (t == null || !path.StartsWith("/")))
                {
                    return g;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield now; Host.Frame resumes it once a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Host.routines.Add(routine);
            }
        }
    }

    // No scale: position = parent.position + parent.rotation * localPosition.
    public class Transform : Component, IEnumerable<Transform>
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Transform root => parent == null ? this : parent.root;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        // The world position and rotation stay as they are.
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = p;
            rotation = r;
        }

        // A direct child, active or not.
        public Transform Find(string childName)
        {
            // Unlike Unity's Transform.Find, a name holding '/' is not walked as a path.
            return children.FirstOrDefault(c => c.name == childName);
        }

        public IEnumerator<Transform> GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Rotate(float x, float y, float z)
        {
            localRotation = localRotation * Quaternion.Euler(x, y, z);
        }

        // Turns the forward axis to the target, the world's up kept up; no turn when on it.
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d.magnitude > 0)
            {
                rotation = Quaternion.Euler(-(float)Math.Asin(d.y / d.magnitude) * 57.29578f, (float)Math.Atan2(d.x, d.z) * 57.29578f, 0);
            }
        }
    }
}
