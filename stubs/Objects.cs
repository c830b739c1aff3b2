// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and
// behaviours with their coroutines. No rendering, no editor; the loop that drives them is Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject clone = source.Clone(parent);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Register(clone);
            if (original is GameObject) return clone as T;
            return clone.components[source.components.IndexOf(original as Component)] as T;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null) Engine.destroys.Add((obj, Engine.time + t));
        }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, kept;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (c is Behaviour b) Engine.Added(b);
            return c;
        }
        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localScale = transform.localScale;
            // Components are shallow copies made with MemberwiseClone, so a field that refers to
            // another object or component in the source hierarchy still points at the source,
            // while Unity remaps such references to the matching parts of the clone.
            foreach (Component c in components.Skip(1)) copy.Attach(c.Copy());
            foreach (Transform child in transform)
            {
                // Each cloned child also gets "(Clone)" added to its name by this recursive call,
                // where Unity adds it only to the root of the copy.
                GameObject sub = child.gameObject.Clone(copy.transform);
                sub.transform.localPosition = child.localPosition;
                sub.transform.localRotation = child.localRotation;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            var c = (Component)MemberwiseClone();
            if (c is Behaviour b) b.awoken = b.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy && !gameObject.asset) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return c;
            }
            Engine.coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(v => v.owner == this && v.method == methodName);
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int frame;
        internal double time, realtime;
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        /// <summary>
        /// World position and rotation come from the parent's position and rotation alone; unlike
        /// Unity, no parent scale enters, so a scaled parent leaves its children's world positions
        /// unscaled.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPos : parentTransform.position + parentTransform.rotation * localPos;
            set => localPos = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
        public Quaternion rotation
        {
            get => parentTransform is null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent => parentTransform;
        public Transform root => parentTransform is null ? this : parentTransform.root;
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentTransform is null
            ? Engine.objects.Where(g => g.transform.parentTransform is null && !g.asset && g.kept == gameObject.kept).ToList().IndexOf(gameObject)
            : parentTransform.children.IndexOf(this);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
        }
        public void LookAt(Transform target) => LookAt(target.position);
        /// <summary>
        /// This also ignores scale, where Unity's InverseTransformPoint divides it out.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }
}
