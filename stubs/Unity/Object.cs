// Stand-in for Unity's object model (UnityEngine): objects, components, behaviours and the
// transform hierarchy, with only the members that the game's scripts and the start program use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() { return name; }

        public static void Destroy(GameObject obj) { Engine.destroyed.Add(obj); }

        public static void DontDestroyOnLoad(GameObject target) { target.keptOnLoad = true; }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.Active().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>Copies an object, its components' field values and its children into the scene.</summary>
        public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
        {
            // Rotation is ignored here, unlike Unity, which applies it to the copy.
            GameObject copy = Copy(original.gameObject, null);
            copy.name = original.gameObject.name + "(Clone)";
            copy.transform.position = position;
            return copy.transform;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // Field values are copied shallowly, so references to objects inside the original
                // still point at the original; Unity's Instantiate repoints them to the copy.
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool keptOnLoad, dead;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        /// <summary>A new object goes into the scene as a root; RectTransform among the types replaces the Transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's behaviours.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Walk(this, true).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(o => o.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentsInChildren<T>().FirstOrDefault(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.behaviour == this); }

        public void StartCoroutine(IEnumerator routine)
        {
            var co = new Engine.Coroutine { behaviour = this, routine = routine };
            if (routine.MoveNext()) Engine.coroutines.Add(co);
        }
    }

    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// A plain field that does not follow the parent, unlike Unity, where moving a parent moves
        /// its children.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public Vector3 right { get { return new Vector3(1, 0, 0); } }
        public Vector3 up { get { return new Vector3(0, 1, 0); } }
        public Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
        }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Matches direct children by exact name only; Unity's Find also accepts a slash-separated
        /// path.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform { }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }
}
