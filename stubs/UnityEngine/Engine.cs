// Stand-in for the Unity engine: the player loop that wakes components, runs the frames and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static List<Component> pending;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Live objects of the scene, prefabs left out, in creation order.</summary>
        public static IEnumerable<GameObject> Live() => objects.Where(g => g.InScene).ToList();

        /// <summary>Keeps an object and its children out of the scene: it never wakes and no Find sees it.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        /// <summary>Everything made inside is built, fields set, before any of it wakes in creation order.</summary>
        public static void Build(Action make)
        {
            List<Component> outer = pending;
            pending = new List<Component>();
            make();
            List<Component> made = pending;
            pending = outer;
            foreach(Component c in made) Wake(c);
        }

        internal static void Added(Component c)
        {
            if(pending != null) pending.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if(c.awoken || !c.gameObject.InScene || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Send(c, "Awake");
            if(c is Behaviour b && b.enabled && !c.destroyed) Send(c, "OnEnable");
        }

        static IEnumerable<GameObject> ActiveSubtree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.Where(t => t.gameObject.activeSelf).SelectMany(t => ActiveSubtree(t.gameObject)));

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if(pending != null || !go.InScene) return;
            foreach(GameObject g in ActiveSubtree(go).ToList())
            {
                foreach(Component c in g.components.ToList())
                {
                    if(active && !c.awoken) Wake(c);
                    else if(c.awoken && c is Behaviour b && b.enabled) Send(c, active ? "OnEnable" : "OnDisable");
                }
                if(!active) coroutines.RemoveAll(r => r.owner.gameObject == g);
            }
        }

        /// <summary>Calls a message method of a MonoBehaviour, logging what it throws, as Unity does.</summary>
        internal static void Send(Component c, string message, object arg = null)
        {
            if(!(c is MonoBehaviour)) return;
            Type type = c.GetType();
            if(!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for(Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == (arg == null ? 0 : 1));
                messages[(type, message)] = m;
            }
            try
            {
                m?.Invoke(c, arg == null ? null : new[] { arg });
            }
            catch(TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static T Instantiate<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            Build(() =>
            {
                clone = Copy(source, parent, map);
                clone.name = source.name + "(Clone)";
                foreach(var pair in map.ToList()) CopyFields(pair.Key, pair.Value, map);
                if(placed)
                {
                    clone.transform.position = position;
                    clone.transform.rotation = rotation;
                }
            });
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            { tag = source.tag, activeSelfField = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            foreach(Component c in source.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
            foreach(Transform child in source.transform.children.ToList()) Copy(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>Serialized fields are copied; references into the original's hierarchy point at the clone's parts.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if(from is GameObject) return;
            for(Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if(Serialized(f)) f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        static bool Serialized(FieldInfo f) => !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
            && Plain(f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType);
        static bool Plain(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if(value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if(value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for(int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        static IEnumerable<MonoBehaviour> Running() => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
            .OfType<MonoBehaviour>().Where(b => b.awoken).ToList();

        static void Tick(string message)
        {
            foreach(MonoBehaviour b in Running())
            {
                if(b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if(!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
                if(message != null) Send(b, message);
            }
        }

        /// <summary>One frame: Start where due, FixedUpdate, triggers, Update, coroutines, then destroys and a scene load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Tick(null);
            Tick("FixedUpdate");
            Physics.Step();
            Tick("Update");
            foreach(Coroutine c in coroutines.ToList())
                if(!c.done && Time.time >= c.resumeAt && c.owner.gameObject.InScene) c.Step();
            coroutines.RemoveAll(c => c.done || !c.owner.gameObject.InScene);
            foreach(GameObject go in destroyQueue.ToList()) DestroyNow(go);
            destroyQueue.Clear();
            if(SceneManagement.SceneManager.toLoad >= 0) SceneManagement.SceneManager.Load();
        }

        /// <summary>OnDisable and OnDestroy for what was awake, children too; then it is gone.</summary>
        internal static void DestroyNow(GameObject go)
        {
            if(go.destroyed) return;
            bool active = go.activeInHierarchy && go.InScene;
            foreach(Component c in go.components)
            {
                if(!c.awoken) continue;
                if(active && c is Behaviour b && b.enabled) Send(c, "OnDisable");
                Send(c, "OnDestroy");
            }
            foreach(Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach(Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Destroys every root, newest first, those kept by DontDestroyOnLoad only when all is true.</summary>
        public static void DestroyScene(bool all)
        {
            foreach(GameObject go in objects.Where(g => g.transform.parent == null && (all || !g.kept)).Reverse().ToList()) DestroyNow(go);
        }

        /// <summary>Quits as Unity does: the scene is destroyed and the preferences are saved.</summary>
        public static void Quit()
        {
            DestroyScene(true);
            PlayerPrefs.Save();
        }

        /// <summary>A clean engine for the next test: no objects, preferences, time or pending work.</summary>
        public static void Reset()
        {
            DestroyScene(true);
            destroyQueue.Clear();
            coroutines.Clear();
            Physics.touching.Clear();
            SceneManagement.SceneManager.toLoad = -1;
            Time.frameCount = 0;
            PlayerPrefs.DeleteAll();
        }
    }

    public static class Time
    {
        internal static int frameCount;
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
        public static float time => frameCount * fixedDeltaTime;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Builds the scene of a build index; the start hands it in.</summary>
        public static Action<int> builder;
        internal static int toLoad = -1;
        static int active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => toLoad = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>Destroys all but what DontDestroyOnLoad keeps, then builds the scene now.</summary>
        public static void Load(int index = -1)
        {
            active = index >= 0 ? index : toLoad;
            toLoad = -1;
            Engine.DestroyScene(false);
            Engine.Build(() => builder(active));
        }
    }
}
