// A plain stand-in for the Unity engine, which cannot run here: objects, components and behaviours,
// only as far as the scripts in src/ and the host (Host.cs) use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o != null;

        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : (object)a == b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object o) => base.Equals(o);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Marks the object destroyed at once, where Unity destroys it only after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                g.components.ForEach(c => c.destroyed = true);
                g.transform.children.ForEach(t => Destroy(t.gameObject));
            }
        }

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, Quaternion.identity);

        // An active copy with the original's tag and layer; its components and children are not copied.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.localPosition = position;
            return copy;
        }

        public static T FindObjectOfType<T>() => GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Also finds inactive objects, unlike Unity's GameObject.Find, which returns only active
        /// ones.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g && g.name == name);

        /// <summary>
        /// A method nobody defines is skipped silently here; Unity's SendMessage by default reports
        /// an error when nothing receives it.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                c.Call(method, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string t) => gameObject.CompareTag(t);

        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal object Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        public void Invoke(string method, float delay) => Host.Schedule(this, Later(method, delay));

        IEnumerator Later(string method, float delay)
        {
            yield return new WaitForSeconds(delay);
            Call(method);
        }

        public void StartCoroutine(string method) => Host.Schedule(this, (IEnumerator)Call(method));
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position => parent == null ? localPosition : parent.position + new Vector3(localPosition.x * parent.localScale.x, localPosition.y * parent.localScale.y, localPosition.z * parent.localScale.z);

        public void SetParent(Transform p)
        {
            // Keeps the child's local position, unlike Unity's SetParent, which by default keeps
            // its world position.
            parent = p;
            p.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public void DetachChildren()
        {
            foreach (var c in children)
            {
                c.localPosition = c.position;
                c.parent = null;
            }
            children.Clear();
        }
    }
}
