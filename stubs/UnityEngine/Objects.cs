/*
 * Stand-in for the Unity engine (not Unity itself): objects, components, behaviours, coroutines and
 * transforms, as far as the game's scripts and the example use them. Host runs the frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Destroys the object and its children at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Host.destroying.Add(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        /// <summary>
        /// A clone at the original's world position and rotation, with no parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        /// <summary>
        /// A clone under parent, keeping the original's local position and rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return new GameObject(original, parent);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original, null);
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;
        bool active = true;
        public string tag = "Untagged";

        /// <summary>
        /// Of the listed component types, only RectTransform has any effect here, replacing the
        /// plain Transform. Unity adds every listed component, while this stub ignores the rest.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Add(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Host.objects.Add(this);
        }

        /// <summary>
        /// Clones original's whole hierarchy under parent: components are copied field by field.
        /// </summary>
        internal GameObject(GameObject original, Transform parent)
        {
            name = original.name;
            tag = original.tag;
            active = original.active;
            foreach (Component c in original.components)
            {
                Add(c.Clone());
            }
            transform.localPosition = original.transform.localPosition;
            transform.localRotation = original.transform.localRotation;
            transform.Attach(parent);
            Host.objects.Add(this);
            foreach (Transform child in original.transform.children.ToList())
            {
                new GameObject(child.gameObject, transform);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that matches no object gives an empty array in this stub, even if the tag was
        /// never defined; Unity throws for an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// The required type is ignored in this stub, so adding a script never adds the component it
    /// names; Unity adds any missing required component when the script is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal float resumeAt;
        internal int ranFrame;
        internal bool stopped;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine up to its first yield now, and on from there in later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Host.Step(this, c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.stopped = true;
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            coroutines.Where(c => c.routine == routine).ToList().ForEach(c => c.stopped = true);
        }

        public void StopAllCoroutines()
        {
            coroutines.ForEach(c => c.stopped = true);
        }

        /// <summary>
        /// Calls the named method of this script after the given seconds.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName));
        }

        internal override Component Clone()
        {
            MonoBehaviour b = (MonoBehaviour)base.Clone();
            b.coroutines = new List<Coroutine>();
            b.invokes = new List<KeyValuePair<float, string>>();
            b.awoken = b.started = false;
            return b;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentT;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Transform parent
        {
            get => parentT;
            set => SetParent(value);
        }

        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Moves the transform under parent, keeping its world position and rotation.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            Attach(parent);
            position = p;
            rotation = r;
        }

        internal void Attach(Transform parent)
        {
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
        }

        internal override Component Clone()
        {
            Transform t = (Transform)base.Clone();
            t.children = new List<Transform>();
            t.parentT = null;
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin, offsetMax;
    }
}
