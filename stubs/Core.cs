// Stand-in for the Unity engine, not the engine itself: objects, components and transforms as
// src/ calls them, driven by the player loop in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent never adds a required component in this stub,
        /// unlike Unity, which adds it along with the requiring one.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool IsDestroyed => destroyed;

        // A destroyed object is false and compares equal to null.
        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDestroyed;

        internal Object Copy() => (Object)MemberwiseClone();

        public static T FindObjectOfType<T>() where T : Object => Engine.Find<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find<T>().ToArray();

        public static void Destroy(Object o) => Engine.Destroy(o);

        public static void Destroy(Object o, float seconds) => Engine.DestroyLater(o, seconds);

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        /// <summary>
        /// Only a GameObject can be copied in this stub; a component fails the cast, whereas Unity
        /// copies the component's object and returns the new component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Instantiate((GameObject)(Object)original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Instantiate((GameObject)(Object)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !IsDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Engine.Refresh(this);
            }
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        /// <summary>
        /// The object's own components are returned whether or not it is active, unlike Unity,
        /// which returns a component only from an active object.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children.Where(c => c.gameObject.activeInHierarchy))
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public static GameObject Find(string name) => Engine.Find<GameObject>().FirstOrDefault(o => o.name == name);

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool IsDestroyed => destroyed || gameObject.IsDestroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Engine.Refresh(gameObject);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnabled;
        internal bool started;

        internal bool IsOn => enabled && gameObject.activeInHierarchy && !destroyed;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        // A child's world position is its parent's plus its local position times the parent's scale.
        public Vector3 position
        {
            // Rotation is ignored in this stub, unlike Unity, where the parents' rotations also
            // turn the local offset.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.lossyScale);
            set => localPosition = parent == null ? value : Vector3.Scale(value - parent.position, Vector3.Inverse(parent.lossyScale));
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }
}
