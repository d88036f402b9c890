// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's object model. Each game object keeps its components in a list, and its
    /// transform links parent and children. Finding objects goes through the Host's object list,
    /// and copying, destroying and coroutines go through the Host as well.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return obj != null; }

        public override bool Equals(object other) { return other is Object obj ? this == obj : other == null && this == null; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Host.Copy(source, position, rotation, parent);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!(obj is null))
            {
                Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
        }

        /// <summary>
        /// The root of the target's hierarchy is marked, whereas Unity only accepts a root object
        /// or a component on one, and otherwise warns and keeps nothing.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.activeInHierarchy && go.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool prefab, kept, active = true;
        string goName;

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which rejects a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            goName = name;
            Host.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public override string name { get { return goName; } set { goName = value; } }

        public bool activeSelf { get { return active; } }

        // Objects of a prefab are in no scene, so they are never active in the hierarchy.
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.WakeUp();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
        }

        internal Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            Host.WakeUp();
            return c;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        // Self first, then depth first, skipping inactive objects.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        public static GameObject Find(string name)
        {
            return Host.objects.Find(go => go.activeInHierarchy && go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.Find(go => go.activeInHierarchy && go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Vector3.Unscale(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Transform root { get { return parent == null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }

        // Unlike Unity, setting the parent keeps the local values, so a host can place a child
        // after parenting it.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                Host.WakeUp();
            }
        }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls no OnEnable or OnDisable, as Unity's enabled
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(co);
            Host.Advance(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Host.Call(this, methodName));
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            foreach (Invocation i in Host.invokes.FindAll(i => i.owner == this))
            {
                i.cancelled = true;
                Host.invokes.Remove(i);
            }
        }
    }
}
