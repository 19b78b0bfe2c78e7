// Stand-in for Unity's Component, Behaviour, MonoBehaviour and Transform (the host engine is not
// rebuilt): the members that the scripts call; the player loop that drives them is in Host.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;

        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            // Here only switching a behaviour on sends a message: OnEnable, once Awake has run and
            // the object is active. Unity also sends OnDisable when a behaviour is switched off.
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (value && this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    Host.Call(mb, "OnEnable");
            }
        }
    }

    public sealed class Coroutine
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName, object value = null) =>
            Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName, value), methodName);

        public void StopCoroutine(string methodName) => Host.StopCoroutine(this, methodName);

        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time);

        public static void print(object message) => Debug.Log(message);

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The position is only the parent's position plus the local offset, ignoring the
            // parent's rotation and scale. Unity applies both.
            get => (parentTransform == null ? Vector3.zero : parentTransform.position) + localPosition;
            set => localPosition = value - (parentTransform == null ? Vector3.zero : parentTransform.position);
        }

        /// <summary>
        /// These angles read and write localRotation. In Unity, eulerAngles is the world rotation
        /// and localEulerAngles the local one.
        /// </summary>
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Host.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else if (!destroyed) Host.roots.Add(gameObject);
                position = world;
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentTransform == null ? Host.roots.IndexOf(gameObject) : parentTransform.children.IndexOf(this);

        /// <summary>Finds a child by name, or by a path "A/B" below this one; inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float yaw = (float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI);
            float pitch = (float)(-System.Math.Atan2(d.y, System.Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / System.Math.PI);
            eulerAngles = new Vector3(pitch, yaw, 0);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
