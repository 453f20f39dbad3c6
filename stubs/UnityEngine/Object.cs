// Stand-in for Unity's object tree (not Unity): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with the members the game calls. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string own_name;
        internal bool destroyed;

        public virtual string name { get { return own_name; } set { own_name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = (object)a == null || a.destroyed, b_null = (object)b == null || b.destroyed;
            if (a_null || b_null) return a_null && b_null;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// The copy is built afresh by the prefab's registered builder, so only a GameObject loaded
        /// from a prefab can be cloned and changes made to the original are not carried over; Unity
        /// copies any Object as it stands.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Clone((GameObject)(Object)original, parent, null);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub; Unity applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Clone((GameObject)(Object)original, parent, position);
        }

        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in Engine.Active<T>()) return c;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Active<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal string prefab;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object here gets a RectTransform, whereas Unity gives a new GameObject a plain
            // Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public bool active { get { return activeInHierarchy; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelf) return false;
                    if (t.parent == null) return Engine.roots.Contains(t.gameObject);
                }
                return false;
            }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent in this stub, unlike Unity, which calls them when
            // the active state changes.
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var res = new List<T>();
            foreach (var c in components) if (c is T t) res.Add(t);
            return res.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (var t in Engine.Active<Transform>()) if (t.name == name) return t.gameObject;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var res = new List<GameObject>();
            foreach (var t in Engine.Active<Transform>()) if (t.gameObject.tag == tag) res.Add(t.gameObject);
            return res.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        // Unity's log: a developer's console, not the player's screen.
        public static void print(object message) { Console.Error.WriteLine(message); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parent_transform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                if (parent_transform != null) parent_transform.children.Remove(this);
                else Engine.roots.Remove(gameObject);
                parent_transform = value;
                if (value != null) value.children.Add(this);
                else Engine.roots.Add(gameObject);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public int GetSiblingIndex()
        {
            return parent_transform == null ? Engine.roots.IndexOf(gameObject) : parent_transform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            var list = parent_transform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(parent_transform.children.Count); }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }

    public class RectTransform : Transform
    {
    }
}
