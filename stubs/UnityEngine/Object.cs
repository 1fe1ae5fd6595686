// Stand-in for the Unity engine, not Unity's code: the object tree, components and coroutines that
// the game's scripts run on, with only the members that they call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object equals null and reads false, as in Unity.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool _destroyed;

        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        private static bool Alive(Object o) => !(o is null) && !o._destroyed;

        /// <summary>
        /// A copy of the object with its children and components, named "(Clone)", kept where it
        /// was under the new parent. It awakes once the whole copy is made.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            Engine.Building++;
            var copy = original.Copy(parent);
            copy.name = original.name + "(Clone)";
            Engine.Building--;
            Engine.Wake(copy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            Engine.Building++;
            var copy = Instantiate(original, parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Building--;
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>
        /// Destroys at once: OnDisable runs, then the object leaves the tree and equals null.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component c)
            {
                c._destroyed = true;
                Engine.Refresh(c);
                c.gameObject._components.Remove(c);
                return;
            }

            var g = (GameObject)o;
            foreach (var x in g.Tree(true).ToList())
            {
                x._destroyed = true;
                foreach (var k in x._components.ToList())
                {
                    k._destroyed = true;
                    Engine.Refresh(k);
                }
            }
            g.transform.SetParent(null);
            Engine.Roots.Remove(g);
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o)._keep = true;

        /// <summary>
        /// The first one on an active object of the scene; assets are not in it.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.ActiveObjects().SelectMany(o => o._components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _asset, _keep;
        private bool _activeSelf = true;

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        /// <summary>
        /// A Transform subclass among the components (RectTransform) takes the Transform's place.
        /// </summary>
        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            var transformType = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            transform = (Transform)Attach(transformType);
            Engine.Roots.Add(this);
            foreach (var t in components.Where(t => t != transformType))
                AddComponent(t);
        }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;

            _activeSelf = value;
            Engine.Wake(this);
        }

        public Component AddComponent(Type type)
        {
            var c = Attach(type);
            Engine.Refresh(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(o => o._components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject._components.OfType<T>())
                    return c;

            return default;
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every script of the object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in _components.OfType<Behaviour>().ToList())
                Engine.Send(c, methodName, value);
        }

        /// <summary>
        /// An active object of that name, anywhere in the scene.
        /// </summary>
        public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(o => o.name == name);

        /// <summary>
        /// This object and all below it, parents first; inactive ones and theirs only when asked.
        /// </summary>
        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                yield break;

            yield return this;
            foreach (var child in transform._children.ToList())
                foreach (var o in child.gameObject.Tree(includeInactive))
                    yield return o;
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name, transform.GetType());
            copy._activeSelf = _activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (var c in _components.Where(c => !(c is Transform)))
                copy._components.Add(c.CopyTo(copy));
            foreach (var child in transform._children)
                child.gameObject.Copy(copy.transform);

            return copy;
        }

        private Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            _components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        /// <summary>
        /// The field values go with the copy; the engine's own state starts anew.
        /// </summary>
        internal virtual Component CopyTo(GameObject o)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = o;
            return c;
        }
    }

    /// <summary>
    /// Positions add up along the parents; rotations are kept as they are set and don't compose.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion rotation;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 up => rotation * new Vector3(0, 1);

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        /// <summary>
        /// A direct child of that name, inactive ones too.
        /// </summary>
        public Transform Find(string n) => _children.FirstOrDefault(c => c.gameObject.name == n);

        public void SetParent(Transform p)
        {
            if (parent == null)
                Engine.Roots.Remove(gameObject);
            else
                parent._children.Remove(this);

            parent = p;
            if (p == null)
                Engine.Roots.Add(gameObject);
            else
                p._children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool _awake, _started, _live;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Engine.Refresh(this);
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;

        internal override Component CopyTo(GameObject o)
        {
            var c = (Behaviour)base.CopyTo(o);
            c._awake = c._started = c._live = false;
            return c;
        }
    }

    public class Coroutine
    {
        internal IEnumerator Routine;
        internal string Name;
        internal int Frame;
    }

    /// <summary>
    /// A coroutine runs to its first yield at once; each later step runs in the next frame, after
    /// the Updates. They end with their object, not when the script is disabled.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> _routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

        public Coroutine StartCoroutine(string methodName, object value = null) => Run((IEnumerator)Engine.Send(this, methodName, value), methodName);

        public void StopCoroutine(IEnumerator routine) => _routines.RemoveAll(c => c.Routine == routine);

        public void StopCoroutine(string methodName) => _routines.RemoveAll(c => c.Name == methodName);

        public void StopAllCoroutines() => _routines.Clear();

        internal override Component CopyTo(GameObject o)
        {
            var c = (MonoBehaviour)base.CopyTo(o);
            c._routines = new List<Coroutine>();
            return c;
        }

        private Coroutine Run(IEnumerator routine, string name)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{gameObject.name}' is inactive!");
                return null;
            }

            var c = new Coroutine { Routine = routine, Name = name };
            _routines.Add(c);
            Engine.Resume(this, c);
            return c;
        }
    }
}
