// Stand-in for the Unity engine: objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Instantiate(original, parent, true, position, rotation);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only game objects are queued in this stub, so destroying a component does nothing,
            // unlike Unity, which removes that component at the end of the frame.
            if(obj is GameObject go) Engine.destroyQueue.Add(go);
        }
        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? (target as Component).gameObject).Root.kept = true;
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        /// <summary>
        /// Returns only the name in this stub; Unity's ToString also adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept, activeSelfField = true;
        public readonly Transform transform;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach(Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        internal bool InScene => !destroyed && !Root.prefab;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if(activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if(was != activeInHierarchy) Engine.ActiveChanged(this, value);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public IEnumerable<Component> Components => components;

        /// <summary>Among active objects of the scene only.</summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        /// <summary>OnEnable and OnDisable follow changes on an awake, active object.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if(m_Enabled == value) return;
                m_Enabled = value;
                if(awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal bool done;

        internal void Step()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch(Exception e)
            {
                done = true;
                Debug.LogError(e);
            }
            resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds - 1e-4f : Time.time + 1e-4f;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
