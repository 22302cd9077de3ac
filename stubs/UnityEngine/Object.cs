// Stand-in for the Unity engine: engine objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool removed;

        public virtual string name { get; set; }

        static bool Gone(Object obj) => ReferenceEquals(obj, null) || obj.removed;

        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => !Gone(obj);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>
        /// Marks a game object or a component for removal at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj) {
                Engine.marked.Add(obj);
            }
        }

        /// <summary>
        /// Clones a game object, or the game object of a component and gives back the same
        /// component of the clone. The clone is always active, so an inactive object serves as a
        /// prefab.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = source.Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActive(true);
            if (original is GameObject) {
                return clone as T;
            }
            return (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelf = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject()
        {
            name = "New Game Object";
            transform = new Transform(this);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// For the host: an inactive object gets no messages and no physics.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy) {
                Awaken();
            }
        }

        internal void Awaken()
        {
            foreach (Component component in components.Where(c => !c.awoken).ToList()) {
                component.awoken = true;
                Engine.Send(component, "Awake");
            }
            foreach (Transform child in transform.children.ToList()) {
                if (child.gameObject.activeSelf) {
                    child.gameObject.Awaken();
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { owner = this };
            components.Add(component);
            if (activeInHierarchy) {
                Awaken();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Live().Where(o => o.tag == tag).ToArray();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject { name = parent == null ? name + "(Clone)" : name, tag = tag, layer = layer, activeSelf = false };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.transform.rotation = transform.rotation;
            foreach (Component component in components) {
                Component copy = (Component)Activator.CreateInstance(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                    object value = field.GetValue(component);
                    if (value is IList && value.GetType().IsGenericType) {
                        value = Activator.CreateInstance(value.GetType(), value);
                    }
                    field.SetValue(copy, value);
                }
                copy.owner = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in transform.children) {
                child.gameObject.Clone(clone.transform);
            }
            clone.activeSelf = activeSelf;
            return clone;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public override string name { get => owner.name; set => owner.name = value; }

        public string tag { get => owner.tag; set => owner.tag = value; }

        public bool CompareTag(string tag)
        {
            return owner.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Position, scale and a turn about z; children move with their parent.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        double turn;

        internal Transform(GameObject gameObject)
        {
            owner = gameObject;
        }

        public Vector3 position {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent {
            get => parentTransform;
            set {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public Vector3 right {
            get => new Vector3((float)Math.Cos(turn), (float)Math.Sin(turn), 0);
            set {
                if (value.x != 0 || value.y != 0) {
                    turn = Math.Atan2(value.y, value.x);
                }
            }
        }

        public Vector3 up {
            get => new Vector3(-(float)Math.Sin(turn), (float)Math.Cos(turn), 0);
            set {
                if (value.x != 0 || value.y != 0) {
                    turn = Math.Atan2(-value.x, value.y);
                }
            }
        }

        internal Quaternion rotation {
            get => new Quaternion(0, 0, (float)Math.Sin(turn / 2), (float)Math.Cos(turn / 2));
            set => turn = 2 * Math.Atan2(value.z, value.w);
        }
    }
}
