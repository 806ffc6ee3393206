// Stand-in for the Unity engine (UnityEngine): the object model, the messages and the frame loop, plain and only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }
        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        /// <summary>
        /// Gives just the name, unlike Unity, whose ToString adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object o, float t = 0) { if (o) Engine.destroys.Add((o, Time.time + t)); }
        public static void DestroyImmediate(Object o) => Engine.Kill(o);
        public static void DontDestroyOnLoad(Object o) { if (o is Component c) o = c.gameObject; ((GameObject)o).transform.root.gameObject.keep = true; }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.InScene().SelectMany(g => g.components.OfType<T>()).ToArray();
        public static Object Instantiate(Object original) => Engine.Clone(original, null, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, Quaternion.identity);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, asset, keep;
        public Transform transform;
        /// <summary>
        /// Any string is taken as a tag here, unlike Unity, which throws when a tag is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.all.Add(this);
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t) { transform = t; components.Insert(0, t); }
            else components.Add(c);
        }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool isAsset => asset || transform.parent != null && transform.parent.gameObject.isAsset;
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform) return transform;
                Transform old = transform, rt = new RectTransform();
                components.Remove(old);
                Attach(rt);
                rt.Take(old);
                return rt;
            }
            if (typeof(UI.Graphic).IsAssignableFrom(type)) AddComponent(typeof(RectTransform));
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (!Engine.deferring && activeInHierarchy && !isAsset) Engine.Wake(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        internal IEnumerable<GameObject> Tree(bool includeInactive = true)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform c in transform.children.ToList())
                foreach (GameObject g in c.gameObject.Tree(includeInactive)) yield return g;
        }
        /// <summary>
        /// Only an exact name match among active scene objects is found, whereas Unity also reads a
        /// name containing '/' as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.InScene().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// Returns whether any MonoBehaviour had the method, unlike Unity's SendMessage, which
        /// returns nothing and by default logs an error when no receiver exists.
        /// </summary>
        public bool SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
                found |= Engine.Call(m, methodName, value);
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public bool SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour m && gameObject.activeInHierarchy && !gameObject.isAsset && !Engine.deferring)
                    if (value) Engine.Wake(m); else Engine.Sleep(m);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer { target = this, method = methodName, due = Time.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.target == this);
        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.target == this && t.method == methodName);
        public static void print(object message) => Console.WriteLine(message);
    }

    // The player's loop: frames at a fixed step, messages, timers, destroys; and the calls the host and the tests use.
    public static class Engine
    {
        public class Timer { public MonoBehaviour target; public string method; public float due, repeat; }
        public static float step = 0.02f;
        public static event Action onFrame;
        public static List<string> errors = new List<string>();
        internal static List<GameObject> all = new List<GameObject>();
        internal static List<(Object o, float due)> destroys = new List<(Object, float)>();
        internal static List<Timer> timers = new List<Timer>();
        internal static bool deferring;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Run(float seconds)
        {
            for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / step)); i < n && !Application.hasQuit; i++) Frame();
        }

        /// <summary>
        /// Of the per-frame messages the loop sends only Start, Update and OnAnimatorIK;
        /// FixedUpdate and LateUpdate, which Unity sends, are never called by it.
        /// </summary>
        public static void Frame()
        {
            SceneManagement.SceneManager.LoadPending();
            Input.NextFrame();
            Time.unscaledDeltaTime = step;
            Time.unscaledTime += step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Live()) if (!m.started && m.live) { m.started = true; Call(m, "Start"); }
            foreach (MonoBehaviour m in Live()) if (m.started && m.live) Call(m, "Update");
            // OnAnimatorIK goes with layer 0 to each started script beside an enabled Animator,
            // whereas Unity calls it only in the IK pass of a layer that has IK Pass turned on.
            foreach (MonoBehaviour m in Live()) if (m.started && m.live && m.GetComponent<Animator>() is Animator a && a.enabled) Call(m, "OnAnimatorIK", 0);
            foreach (Timer t in timers.ToList())
            {
                if (!timers.Contains(t) || t.due > Time.time) continue;
                if (t.target == null || t.repeat <= 0) timers.Remove(t); else t.due += t.repeat;
                if (t.target != null) Call(t.target, t.method);
            }
            onFrame?.Invoke();
            foreach (var d in destroys.ToList()) if (d.due <= Time.time) { destroys.Remove(d); Kill(d.o); }
        }

        // The scene's active objects: what is found, and what gets Start and Update.
        internal static IEnumerable<GameObject> InScene() => all.Where(g => !g.isAsset && g.activeInHierarchy);
        static List<MonoBehaviour> Live() => InScene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        public static void Deferred(Action build)
        {
            if (deferring) { build(); return; }
            int from = all.Count;
            deferring = true;
            try { build(); } finally { deferring = false; }
            foreach (GameObject g in all.Skip(from).ToList())
                if (!g.destroyed && !g.isAsset && g.activeInHierarchy)
                    foreach (Component c in g.components.ToList()) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m) || m.destroyed) return;
            if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
            if (m.enabled && !m.live && !m.destroyed && m.gameObject.activeInHierarchy) { m.live = true; Call(m, "OnEnable"); }
        }

        internal static void Sleep(Component c)
        {
            if (c is MonoBehaviour m && m.live) { m.live = false; Call(m, "OnDisable"); }
        }

        internal static void Activate(GameObject g, bool on)
        {
            if (deferring || g.isAsset) return;
            foreach (Component c in g.components.ToList()) if (on) Wake(c); else Sleep(c);
            foreach (Transform t in g.transform.children.ToList()) if (t.gameObject.active) Activate(t.gameObject, on);
        }

        internal static void Kill(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                List<GameObject> tree = g.Tree().ToList();
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                foreach (GameObject x in tree) foreach (Component c in x.components.ToList()) Sleep(c);
                foreach (GameObject x in tree) foreach (Component c in x.components.ToList()) End(c);
                foreach (GameObject x in tree) { x.destroyed = true; all.Remove(x); }
            }
            else if (o is Component c && !(c is Transform)) { Sleep(c); End(c); c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }

        static void End(Component c)
        {
            if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
            c.destroyed = true;
        }

        public static void Trigger(GameObject target, GameObject other, bool enter)
        {
            Collider c = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
            target.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", c);
        }

        public static void Reset()
        {
            foreach (GameObject g in all.ToList()) if (g.transform.parent == null && !g.isAsset) Kill(g);
            destroys.Clear(); timers.Clear(); errors.Clear();
            SceneManagement.SceneManager.Reset();
            Time.timeScale = 1;
            Input.next.Clear(); Input.nextMouse.Clear(); Input.NextFrame();
            Application.hasQuit = false;
        }

        internal static bool Call(MonoBehaviour m, string name, object arg = null)
        {
            Type type = m.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo mi))
            {
                for (Type t = type; mi == null && t != null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length == (arg == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
                methods[(type, name)] = mi;
            }
            if (mi == null) return false;
            ParameterInfo[] ps = mi.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
            try { mi.Invoke(m, args); }
            catch (TargetInvocationException e)
            {
                string msg = $"error in {type.Name}.{name}: {e.InnerException.GetType().Name}: {e.InnerException.Message}";
                errors.Add(msg);
                Console.WriteLine(msg);
            }
            return true;
        }

        static object Convert(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
            return v is IConvertible ? System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture) : v;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            Deferred(() =>
            {
                copy = CopyTree(src, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, c is MonoBehaviour ? typeof(MonoBehaviour) : typeof(Component));
                copy.name = src.name + "(Clone)";
                if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            });
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(g.name, g.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = g.tag, active = g.active };
            copy.transform.Take(g.transform, false);
            copy.transform.SetParent(parent, false);
            map[g] = copy; map[g.transform] = copy.transform;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                Component n = copy.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                map[c] = n;
            }
            foreach (Transform t in g.transform.children) CopyTree(t.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Copies every non-readonly instance field, private ones included, whereas Unity's
        /// Instantiate copies only serialized fields and leaves the others as a new component has
        /// them.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map, Type stop)
        {
            for (Type t = from.GetType(); t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object n) ? n : o;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList l && t.IsGenericType)
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object x in l) r.Add(CopyValue(x, map));
                return r;
            }
            // Only [Serializable] classes outside the core library get a deep copy; other objects,
            // such as a Dictionary, end up shared by reference between original and clone, where
            // Unity would not copy them at all.
            if (t.IsClass && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false))
            {
                object r = Activator.CreateInstance(t);
                CopyFields(v, r, map, typeof(object));
                return r;
            }
            return v;
        }
    }
}
