// Stand-in for Unity's engine: the player loop. The host registers the scene table and calls Frame;
// this class runs the life cycle, coroutines, destruction and scene loads as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]>();
        static readonly Dictionary<string, Action<GameObject>> sceneData = new Dictionary<string, Action<GameObject>>();
        static readonly List<KeyValuePair<string, AsyncOperation>> pendingAdditive = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<Type, Type> concreteTypes = new Dictionary<Type, Type>();
        static readonly HashSet<string> reported = new HashSet<string>();
        static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static string pendingLoad;
        static string dataRoot;

        public static int frameCount { get; private set; }

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The folder under which persistentDataPath and temporaryCachePath lie: the
        /// GAME_DATA_DIR environment variable, by default a folder under the system's temporary one.</summary>
        public static string DataRoot
        {
            get
            {
                if (dataRoot == null)
                {
                    dataRoot = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    if (string.IsNullOrEmpty(dataRoot)) dataRoot = Path.Combine(Path.GetTempPath(), "game-data");
                }
                return dataRoot;
            }
            set { dataRoot = value; PlayerPrefs.Unload(); }
        }

        /// <summary>Joins a scene's name to the classes of its root object.</summary>
        public static void RegisterScene(string name, params Type[] rootClasses)
        {
            scenes[name] = rootClasses;
        }

        /// <summary>Joins a scene's name to the art that its file holds and its scripts index (prefabs,
        /// child objects): fill gets the scene's root, built but not yet awake.</summary>
        public static void RegisterSceneData(string name, Action<GameObject> fill)
        {
            sceneData[name] = fill;
        }

        /// <summary>A blank prefab asset carrying the given components, their fields filled as a
        /// scene's are.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            GameObject go = (GameObject)Placeholder(name, typeof(GameObject));
            foreach (Type t in components) FillFields(AttachQuietly(go, t), new HashSet<Type> { t });
            return go;
        }

        /// <summary>A blank child object of the scene carrying the given components, their fields
        /// filled as a scene's are.</summary>
        public static GameObject Child(Transform parent, string name, params Type[] components)
        {
            GameObject go = new GameObject(name, false);
            go.placeholder = true;
            go.transform.SetParent(parent, false);
            foreach (Type t in components) FillFields(AttachQuietly(go, t), new HashSet<Type> { t });
            go.SetActive(true);
            return go;
        }

        /// <summary>Takes a child that the scene's fields were filled with out again before it wakes,
        /// where the scene data joins that field to another object.</summary>
        public static void Remove(GameObject placeholderChild)
        {
            DestroyNow(placeholderChild);
        }

        /// <summary>Joins a path under Resources to the prefab asset that the project holds there.</summary>
        public static void RegisterResource(string path, GameObject prefab)
        {
            resources[path] = prefab;
        }

        internal static GameObject Resource(string path)
        {
            GameObject prefab;
            return resources.TryGetValue(path, out prefab) ? prefab : null;
        }

        public static bool HasScene(string name) { return scenes.ContainsKey(name); }

        /// <summary>The active root objects, in the order they were made.</summary>
        public static GameObject[] Roots
        {
            get { return objects.Where(o => o.transform.parent == null && o.activeSelf && !o.destroyed).ToArray(); }
        }

        /// <summary>Ends every object, coroutine and pending load, and starts the clocks again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingAdditive.Clear();
            pendingLoad = null;
            QuitRequested = false;
            frameCount = 0;
            reported.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
        }

        /// <summary>Runs one frame of the given length of game time.</summary>
        public static void Frame(float seconds)
        {
            // Frame never calls FixedUpdate or OnGUI and runs no physics step, which Unity's
            // player loop does.
            frameCount++;
            Time.Advance(seconds);
            Input.NextFrame();

            foreach (var pending in pendingAdditive.ToArray())
            {
                pendingAdditive.Remove(pending);
                BuildScene(pending.Key);
                pending.Value.Complete();
            }

            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
            {
                if (mb.started || mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");

            StepCoroutines(false);

            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "LateUpdate");

            StepCoroutines(true);

            // Queued destructions run only after the end-of-frame coroutines, so those coroutines
            // still see objects destroyed during Update as alive. Unity destroys such objects
            // before rendering, which comes ahead of WaitForEndOfFrame.
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Value > Time.time) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }

            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToArray()) DestroyNow(go);
                destroyQueue.RemoveAll(e => e.Key.destroyed);
                BuildScene(name);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.Ready(endOfFrame)) co.Step();
            }
        }

        //-------------------------------------------------------------------------
        // Scenes

        internal static void LoadLevel(string name)
        {
            if (!CheckScene(name)) return;
            pendingLoad = name;
        }

        internal static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            if (CheckScene(name)) pendingAdditive.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            else op.Complete();
            return op;
        }

        static bool CheckScene(string name)
        {
            if (scenes.ContainsKey(name)) return true;
            Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        /// <summary>A root object named after the scene carrying its classes, their serialized fields filled.</summary>
        static GameObject BuildScene(string name)
        {
            GameObject root = new GameObject(name, false);
            List<Component> added = new List<Component>();
            foreach (Type t in scenes[name]) added.Add(AttachQuietly(root, t));
            foreach (Component c in added) FillFields(c, new HashSet<Type> { c.GetType() });
            Action<GameObject> fill;
            if (sceneData.TryGetValue(name, out fill)) fill(root);
            root.SetActive(true);
            return root;
        }

        static Component AttachQuietly(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(go);
            go.components.Add(c);
            return c;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
            }
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        /// <summary>Gives each empty GameObject or Component field a new child named after the field,
        /// carrying that component, and fills its fields the same way (a type once on each path).
        /// The child stands for scene data that is not here: like a placeholder prefab, it carries
        /// whatever component GetComponent asks of it. Empty arrays and lists are made empty.</summary>
        internal static void FillFields(Component c, HashSet<Type> path)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                object value = f.GetValue(c);
                if (ft.IsArray)
                {
                    if (value == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    continue;
                }
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (value == null) f.SetValue(c, Activator.CreateInstance(ft));
                    continue;
                }
                // Unity leaves a reference field that the scene did not assign as null. Here, an
                // empty or destroyed GameObject field, or a Component field whose type has a
                // concrete component not already on the path, gets a new placeholder child
                // instead, so scripts read a live object where Unity would give null.
                if (value != null && !(value is Object && ((Object)value).destroyed)) continue;
                if (ft == typeof(GameObject))
                {
                    GameObject child = new GameObject(f.Name, false);
                    child.placeholder = true;
                    child.transform.SetParent(c.transform, false);
                    f.SetValue(c, child);
                    child.SetActive(true);
                    continue;
                }
                if (!typeof(Component).IsAssignableFrom(ft)) continue;
                Type concrete = ConcreteType(ft);
                if (concrete == null || path.Contains(concrete)) continue;
                GameObject holder = new GameObject(f.Name, false);
                holder.placeholder = true;
                holder.transform.SetParent(c.transform, false);
                Component comp = AttachQuietly(holder, concrete);
                f.SetValue(c, comp);
                path.Add(concrete);
                FillFields(comp, path);
                path.Remove(concrete);
                holder.SetActive(true);
            }
        }

        /// <summary>The type itself, or for an abstract type the first concrete component that derives from it.</summary>
        internal static Type ConcreteType(Type type)
        {
            if (!type.IsAbstract && !type.IsInterface) return type;
            Type found;
            if (concreteTypes.TryGetValue(type, out found)) return found;
            found = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => !t.IsAbstract && !t.IsInterface && typeof(Component).IsAssignableFrom(t) && type.IsAssignableFrom(t))
                .OrderBy(t => t.FullName).FirstOrDefault();
            concreteTypes[type] = found;
            return found;
        }

        //-------------------------------------------------------------------------
        // Life cycle

        internal static void OnComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !c.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            Call(mb, "OnEnable");
        }

        internal static void OnHierarchyActivated(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || !go.activeInHierarchy) continue;
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && !mb.destroyed && go.activeInHierarchy) Enable(mb);
            }
            foreach (Transform child in go.transform.children.ToArray()) OnHierarchyActivated(child.gameObject);
        }

        internal static void OnHierarchyDeactivated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
                if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) OnHierarchyDeactivated(child.gameObject);
        }

        /// <summary>Calls a parameterless message method of that name, public or not, as Unity does.
        /// An IEnumerator result starts as a coroutine.</summary>
        internal static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object ret = m.Invoke(mb, null);
                if (ret is IEnumerator) mb.StartCoroutine((IEnumerator)ret);
            }
            catch (TargetInvocationException e)
            {
                // A message method that throws every frame (as one whose scene data is missing
                // does) is reported once.
                string key = mb.GetType().FullName + "." + name + ":" + e.InnerException.GetType().FullName + e.InnerException.Message;
                // Unity logs every throw of a message method; this stub drops the repeats. Each
                // key (type, method, exception type and message) prints once until Reset clears
                // the set.
                if (reported.Add(key)) Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) break;
            }
            methods[key] = m;
            return m;
        }

        internal static object ConvertArg(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, type);
        }

        //-------------------------------------------------------------------------
        // Destruction

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) OnHierarchyDeactivated(go);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            Component c = obj as Component;
            // Unity refuses to destroy a Transform and logs an error; this stub destroys the
            // Transform's whole GameObject instead.
            if (c is Transform) { DestroyNow(c.gameObject); return; }
            if (c != null)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
                    if (mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        //-------------------------------------------------------------------------
        // Instantiate

        /// <summary>A copy of the object's whole hierarchy with the same components and field values;
        /// references (alone or in arrays) inside the copied hierarchy point at the copies.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).gameObject;
            if (source == null)
            {
                // Only the name carries over; the copy's other fields stay as its parameterless
                // constructor leaves them, so a cloned Texture2D comes back 2x2. Unity's
                // Instantiate copies the object's data.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name;
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject root = CloneTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                Component from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                Component to = (Component)pair.Value;
                if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
                // Every instance field down to the engine bases is copied, including private and
                // NonSerialized ones, and non-Object values such as lists are shared with the
                // original rather than duplicated. Unity's Instantiate copies only serialized
                // fields, by value, and leaves the others at their initial values.
                for (Type t = from.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(from);
                        Object mapped;
                        if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
                        Array array = v as Array;
                        if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                        {
                            Array copied = (Array)array.Clone();
                            for (int i = 0; i < copied.Length; i++)
                                if (copied.GetValue(i) is Object && map.TryGetValue((Object)copied.GetValue(i), out mapped)) copied.SetValue(mapped, i);
                            v = copied;
                        }
                        if (!f.IsInitOnly) f.SetValue(to, v);
                    }
            }
            root.SetActive(source.activeSelf);
            Object result;
            return map.TryGetValue(original, out result) ? result : root;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.placeholder = source.placeholder;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = AttachQuietly(copy, c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                if (child.gameObject.activeSelf) childCopy.SetActive(true);
            }
            return copy;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        /// <summary>A blank placeholder for art that is not here: a texture, clip or prefab of the asked type.</summary>
        internal static Object Placeholder(string path, Type type)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject))
            {
                GameObject go = new GameObject(Path.GetFileName(path), true);
                go.placeholder = true;
                go.asset = true;
                objects.Remove(go);
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = (GameObject)Placeholder(path, typeof(GameObject));
                return go.GetComponent(type);
            }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = Path.GetFileName(path);
            return o;
        }
    }
}
