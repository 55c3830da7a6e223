// Stand-in for Unity, written from this project's calls: objects, components and the transform tree.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as the scripts expect.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// This stub compares references only, so a destroyed object does not Equals null, unlike
        /// Unity, whose Equals follows the == rule.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Engine.Clone(original, parent, worldPositionStays);
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new() => Engine.Add(this, new T());
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// This stub searches inactive children too, unlike Unity, which by default returns only
        /// components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        internal virtual string Show() => null;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        Transform parentTf;
        internal readonly List<Transform> children = new List<Transform>();

        // World positions add up the parents' positions; rotation and scale do not move children.
        public Vector3 position
        {
            get => parentTf == null ? localPosition : parentTf.position + localPosition;
            set => localPosition = parentTf == null ? value : value - parentTf.position;
        }

        public Transform parent => parentTf;

        public void SetParent(Transform newParent)
        {
            var pos = position;
            Attach(newParent);
            position = pos;
        }

        internal void Attach(Transform newParent)
        {
            parentTf?.children.Remove(this);
            parentTf = newParent;
            newParent?.children.Add(this);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class RangeAttribute : System.Attribute
    {
        /// <summary>
        /// This stub drops the bounds, where Unity keeps them in min and max for the Inspector.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class CreateAssetMenuAttribute : System.Attribute
    {
        public string fileName, menuName;
    }

    public class ContextMenu : System.Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
