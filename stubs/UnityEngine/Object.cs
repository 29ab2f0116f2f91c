// Stand-in for the Unity engine: objects, components, the scene hierarchy, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            if (obj is not null) EngineLoop.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null && go.transform.parent == null) go.keepOnLoad = true;
        }

        /// <summary>
        /// A deep copy of the object, its children and its components, sharing no state with the
        /// original; references inside the copied tree point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // A null original throws a NullReferenceException here, while Unity's Instantiate
            // throws an ArgumentException.
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = CloneTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && c is not Transform) CopyFields(c, (Component)pair.Value, map);
            clone.name = source.name + "(Clone)";
            clone.AddToScene();
            clone.AwakeAll();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name, false);
            clone.activeSelf = source.activeSelf;
            map[source] = clone;
            clone.SetTransform((Transform)Activator.CreateInstance(source.transform.GetType()));
            clone.transform.CopyLocal(source.transform);
            map[source.transform] = clone.transform;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
            {
                var childClone = CloneTree(child.gameObject, map);
                childClone.transform.parentTransform = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        /// <summary>
        /// Every instance field is copied, private and non-serialized ones included, and so are
        /// dictionaries. Unity's Instantiate carries over only serialized fields, so in Unity the
        /// other fields start at their defaults in the copy.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                if (t != typeof(MonoBehaviour))
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case string: return v;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Events.UnityEvent e: return e.Copy();
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IDictionary d:
                    var dict = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in d) dict[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                    return dict;
                case IList l:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) list.Add(CopyValue(x, map));
                    return list;
                default: return v;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool inScene => transform.parent == null ? EngineLoop.roots.Contains(this) : transform.parent.gameObject.inScene;
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            Type transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            SetTransform((Transform)Activator.CreateInstance(transformType));
            AddToScene();
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        /// <summary>
        /// An object outside the scene with no components yet: Instantiate's copy before it is placed.
        /// </summary>
        internal GameObject(string name, bool outsideScene)
        {
            this.name = name;
        }

        internal void SetTransform(Transform t)
        {
            transform = t;
            t.gameObject = this;
            components.Insert(0, t);
        }

        internal void AddToScene() => EngineLoop.roots.Add(this);

        /// <summary>
        /// Takes the object out of the scene, as a prefab asset is: it doesn't run and Find
        /// doesn't see it, and Instantiate makes scene copies of it.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            EngineLoop.roots.Remove(go);
            return go;
        }

        /// <summary>
        /// Deactivating calls nothing, and activating only runs Awake on scripts that haven't woken
        /// yet. Unity also calls OnDisable and OnEnable here.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value && activeInHierarchy) AwakeAll();
        }

        internal void AwakeAll()
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToList()) (c as MonoBehaviour)?.CallAwake();
            foreach (var child in transform.children.ToList()) child.gameObject.AwakeAll();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) (c as MonoBehaviour)?.CallAwake();
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeSelf) return;
            found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>
        /// The first active object of that name, searching the scene's roots and their children.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in EngineLoop.ActiveObjects())
                if (go.name == name) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it runs no script code. In Unity, enabled is a
        /// property whose setter calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal void CallAwake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        // Each script type's message methods, looked up once rather than every frame.
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal void Call(string message)
        {
            if (!messages.TryGetValue((GetType(), message), out var m))
                messages[(GetType(), message)] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null) return;
            try
            {
                m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // The engine logs an exception thrown by a script and carries on with the frame.
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>
        /// The routine starts even on an inactive object. Unity refuses to start a coroutine on an
        /// inactive object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }
    }
}
