// Stand-in for Unity's UnityEngine.Object and GameObject. Unity, the host engine, is not rebuilt:
// this holds only the members that the scripts, the example and the tests call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Copies the whole object tree; the copy is named "X(Clone)".</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied: a component fails this cast, whereas Unity copies
            // the component's object and returns the copy's matching component.
            var copy = ((GameObject)(Object)original).CloneTree(null);
            copy.name = original.name + "(Clone)";
            Host.Awaken(copy);
            return (T)(Object)copy;
        }

        public static void Destroy(Object obj)
        {
            // The object goes at once and without OnDisable or OnDestroy; Unity delays destruction
            // until the current update ends and calls both.
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                Host.roots.Remove(go);
                go.MarkDestroyed();
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            Host.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Host.Awaken(this);
            // Deactivating stops the routines below but calls no OnDisable, which Unity calls.
            if (was && !activeInHierarchy) Host.StopCoroutinesUnder(transform);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            var own = GetComponent<T>();
            if (own) return own;
            foreach (Transform child in transform)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found) return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            Serializer.Fill(c);
            components.Add(c);
            if (c is MonoBehaviour mb) Host.Added(mb);
            return c;
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Inactive objects get the message too, and a missing method is skipped silently;
            // Unity sends nothing to inactive objects and by default logs an error without a
            // receiver.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                Host.Call(mb, methodName, value);
        }

        /// <summary>Finds an active object by name, or by a path "A/B/C" of names.</summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            return Host.AllObjects().FirstOrDefault(go => go.activeInHierarchy && Matches(go.transform, names));
        }

        static bool Matches(Transform t, string[] names)
        {
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != names[i]) return false;
            return true;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children) child.gameObject.MarkDestroyed();
        }

        internal GameObject CloneTree(Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneInto(parent, map);
            foreach (var c in map.Values.OfType<Component>()) Serializer.Remap(c, map);
            return copy;
        }

        GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1))
            {
                var cc = c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in transform.children) child.gameObject.CloneInto(copy.transform, map);
            return copy;
        }
    }
}
