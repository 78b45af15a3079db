// Stand-in for Unity's engine: GameObject, with its components, active state and hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        /// <summary>Made from a placeholder prefab: GetComponent adds what it asks for.</summary>
        internal bool placeholder;
        /// <summary>A prefab asset: never in a scene, never awake.</summary>
        internal bool asset;
        private bool activeSelfValue = true;
        private Transform transformValue;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            activeSelfValue = active;
            transformValue = new Transform();
            transformValue.Attach(this);
            components.Add(transformValue);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || asset || !activeSelfValue) return false;
                Transform p = transformValue.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            bool nowActive = activeInHierarchy;
            if (wasActive && !nowActive) Engine.OnHierarchyDeactivated(this);
            else if (!wasActive && nowActive) Engine.OnHierarchyActivated(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transformValue;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            Engine.OnComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            if (placeholder && typeof(Component).IsAssignableFrom(type))
            {
                Type concrete = Engine.ConcreteType(type);
                if (concrete != null)
                {
                    // As a prefab holds it: its fields are set before it wakes.
                    Component added = (Component)Activator.CreateInstance(concrete, true);
                    added.Attach(this);
                    components.Add(added);
                    Engine.FillFields(added, new HashSet<Type>());
                    Engine.OnComponentAdded(added);
                    return added;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            foreach (Component c in go.components) if (!c.destroyed && c is T) found.Add((T)(object)c);
            foreach (Transform child in go.transform.children.ToArray()) CollectInChildren(child.gameObject, includeInactive, found);
        }

        /// <summary>Calls the method of that name on every component of this object, by reflection.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == methodName && mi.GetParameters().Length <= 1);
                    if (m == null) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    object ret = m.Invoke(c, ps.Length == 0 ? null : new object[] { Engine.ConvertArg(value, ps[0].ParameterType) });
                    if (ret is System.Collections.IEnumerator && c is MonoBehaviour)
                        ((MonoBehaviour)c).StartCoroutine((System.Collections.IEnumerator)ret);
                    received = true;
                    break;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>The active objects with the tag, as Unity finds them.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }

        /// <summary>An active object by name, or by a path of names ("/Root/Child" starts at a root);
        /// the newest first.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool fromRoot = name.StartsWith("/");
            IEnumerable<GameObject> candidates = Enumerable.Reverse(Engine.objects).Where(o => o.activeInHierarchy && (!fromRoot || o.transform.parent == null));
            string first = fromRoot ? parts[1] : parts[0];
            foreach (GameObject start in candidates.Where(o => o.name == first).ToList())
            {
                Transform t = start.transform;
                for (int i = fromRoot ? 2 : 1; i < parts.Length && t != null; i++) t = t.FindActive(parts[i]);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }
}
