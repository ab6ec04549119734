// Stand-in for the engine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.keep = true;
        }

        /// <summary>
        /// Takes effect at once, in the middle of the caller's frame, whereas Unity destroys the
        /// object only after the current Update loop.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (target is GameObject go)
            {
                go.Remove();
            }
            else if (target is Component c && c.gameObject != null)
            {
                GameObject owner = c.gameObject;
                if (c is Behaviour b && owner.activeInHierarchy)
                {
                    b.Deactivate();
                }
                owner.components.Remove(c);
                Host.Forget(c as Behaviour);
            }
        }

        public override string ToString()
        {
            // Gives the bare type name, such as "Player (Transform)", whereas Unity gives the
            // namespace-qualified name, such as "Player (UnityEngine.Transform)".
            return name + " (" + GetType().Name + ")";
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;

        public GameObject(string name) : this(name, null)
        {
        }

        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            Transform t = new Transform();
            t.Attach(this);
            if (parent == null)
            {
                Host.roots.Add(this);
            }
            else
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            Host.Changed(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            // Unity returns null when no component matches, but here a concrete component type
            // that is missing is added and returned; only interfaces, abstract types and
            // non-component types give default.
            if (typeof(T).IsAbstract || !typeof(Component).IsAssignableFrom(typeof(T)))
            {
                return default(T);
            }
            return (T)(object)AddComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            if (c is Behaviour b)
            {
                Host.behaviours.Add(b);
                if (activeInHierarchy)
                {
                    b.Activate();
                }
            }
            return c;
        }

        // Drops this object and its children for good (Destroy, scene unload).
        internal void Remove()
        {
            if (activeInHierarchy)
            {
                active = false;
                Host.Changed(this, true);
            }
            transform.Detach();
            Host.roots.Remove(this);
            Forget(this);
        }

        static void Forget(GameObject go)
        {
            foreach (Component c in go.components)
            {
                Host.Forget(c as Behaviour);
            }
            foreach (Transform t in go.transform.children)
            {
                Forget(t.gameObject);
            }
        }
    }

    public class Component : Object
    {
        GameObject _gameObject;

        internal void Attach(GameObject go)
        {
            _gameObject = go;
            go.components.Add(this);
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform root
        {
            get { return parentT == null ? this : parentT.root; }
        }

        internal void Detach()
        {
            if (parentT != null)
            {
                parentT.children.Remove(this);
                parentT = null;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        // No scene files: a child past the end is made blank, with the blank ones before it, named by index.
        public Transform GetChild(int index)
        {
            // Unity throws for an index at or past childCount; here, for example, GetChild(2) on a
            // childless transform makes the children "0", "1" and "2" and returns the last.
            while (children.Count <= index)
            {
                new GameObject(children.Count.ToString(), this);
            }
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started, gone;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Enable();
                    }
                    else
                    {
                        Host.Send(this, "OnDisable");
                    }
                }
            }
        }

        void Enable()
        {
            Host.Send(this, "OnEnable");
            if (!started)
            {
                Host.pendingStart.Add(this);
            }
        }

        // The object became active in the hierarchy (or this was added to an active object).
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
            }
            if (_enabled)
            {
                Enable();
            }
        }

        // The object stops being active in the hierarchy.
        internal void Deactivate()
        {
            if (_enabled && awoken)
            {
                Host.Send(this, "OnDisable");
            }
            (this as MonoBehaviour)?.StopAllCoroutines();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Host.Method(GetType(), methodName);
            if (m == null)
            {
                Host.Error("Coroutine '" + methodName + "' couldn't be started!", null);
                return null;
            }
            return Host.Run(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            // There is no null check: an unknown method name throws a NullReferenceException at
            // Invoke, whereas the overload above, like Unity, logs the couldn't-be-started error.
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return Host.Run(this, (IEnumerator)m.Invoke(this, new[] { value }), methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.Run(this, routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            Host.Stop(c => c.owner == this && c.method == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Host.Stop(c => c.owner == this && c.routine == routine);
        }

        public void StopAllCoroutines()
        {
            Host.Stop(c => c.owner == this);
        }
    }
}
