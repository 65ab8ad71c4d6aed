// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Transform and the
// behaviours). Unity is the host and is not rebuilt: this carries only what the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Immediate, where Unity waits for the frame's end. A GameObject leaves its parent and the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                GameObject.live.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>
        /// A new GameObject named "&lt;name&gt;(Clone)" under parent; components are not copied.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.SetParent(parent);
            return copy;
        }

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => !IsNull(obj);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public Transform transform { get; }

        /// <summary>
        /// Reaches non-public constructors, as Unity creates components itself.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => live.Find(go => go.name == name);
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

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// This object's components, then its children's, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = gameObject.components.OfType<T>().ToList();
            for (int i = 0; i < transform.childCount; i++)
            {
                found.AddRange(transform.GetChild(i).GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        /// <summary>
        /// Calls the named method by reflection, the way Unity calls Start, OnEnable and OnDisable.
        /// </summary>
        public void SendMessage(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform m_Parent;

        public Transform parent => m_Parent;

        public int childCount => children.Count;

        public void SetParent(Transform newParent)
        {
            m_Parent?.children.Remove(this);
            m_Parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform Find(string childName) => children.Find(child => child.name == childName);

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        /// <summary>
        /// A change sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    SendMessage(value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => enabled && this;
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
