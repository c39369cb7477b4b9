// Plain stand-in for the Unity engine, not Unity: objects, components, the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static GameObject Instantiate(GameObject original) { return original.Clone(null); }
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return original.Clone(parent);
        }
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (obj) Host.destroys.Add((obj, Time.time + t)); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        string objectTag = "Untagged";

        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }
        public string tag { get { return objectTag; } set { objectTag = Settings.CheckTag(value); } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (!Host.building) Host.Awake(component as MonoBehaviour);
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c =>
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true;
                return false;
            });
        }

        public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            Settings.CheckTag(tag);
            return Host.Live().Where(g => g.tag == tag).ToArray();
        }

        // Clones this object, its children and its components (fields copied shallowly) and wakes the clone.
        internal GameObject Clone(Transform parent)
        {
            GameObject clone = CloneTree(parent, name + "(Clone)");
            foreach (GameObject g in clone.Tree()) foreach (Component c in g.components) Host.Awake(c as MonoBehaviour);
            return clone;
        }

        GameObject CloneTree(Transform parent, string cloneName)
        {
            GameObject clone = new GameObject(cloneName) { objectTag = objectTag, layer = layer, activeSelf = activeSelf };
            clone.transform.rotation = transform.rotation;
            clone.transform.SetParent(parent);
            clone.transform.localPosition = transform.localPosition;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                clone.Attach(c.Copy());
            }
            foreach (Transform child in transform.children) child.gameObject.CloneTree(clone.transform, child.name);
            return clone;
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }

        /// <summary>
        /// MemberwiseClone leaves a List or array field shared between the original and the copy,
        /// while Unity's Instantiate gives the clone its own copies of serialized fields.
        /// </summary>
        internal virtual Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Time.time + time)); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step()) Host.coroutines.Add(coroutine);
            return coroutine;
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Only the parents' positions are added here, while Unity's Transform.position also
        /// applies the parents' rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 up
        {
            get { float z = rotation.eulerAngles.z * Mathf.Deg2Rad; return new Vector3(-Mathf.Sin(z), Mathf.Cos(z), 0); }
            set { rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg); }
        }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (!(parentTransform is null)) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (!(newParent is null)) newParent.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Here only direct children match, by exact name, while Unity's Find also accepts a path
        /// such as "a/b".
        /// </summary>
        public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }
        /// <summary>
        /// This moves along world axes, while Unity's Translate(Vector3) moves along the object's
        /// own axes by default.
        /// </summary>
        public void Translate(Vector3 translation) { position += translation; }
        /// <summary>
        /// This subtracts the position only, while Unity's also undoes rotation and scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
