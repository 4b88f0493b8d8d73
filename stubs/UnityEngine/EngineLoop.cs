// Stand-in for Unity's engine: the player loop. Not a Unity API: the host (StandIn.Driver) and tests drive it.
// One Step is one frame: Start, Update, due Invokes, coroutines, then pending Destroys, then a pending LoadScene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const double Eps = 1e-6;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<GameObject> s_assets = new List<GameObject>();
        static List<GameObject> s_buildPending = new List<GameObject>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Routine> s_routines = new List<Routine>();
        static int s_buildDepth;
        static int s_assetDepth;
        internal static int s_sceneIndex = -1;
        internal static int s_pendingScene = -1;

        /// <summary>Exceptions thrown by game code during callbacks (logged and kept, as Unity logs and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public double due;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int resumeFrame;
            public double resumeTime;
            public Routine waitFor;
            public bool done;
            public Coroutine handle;
        }

        // ---- the frame loop ------------------------------------------------------------------

        /// <summary>Destroys everything (scene, DontDestroyOnLoad objects, assets), clears timers and resets Time.</summary>
        public static void Reset()
        {
            foreach (GameObject g in s_objects.ToArray())
                MarkDestroyed(g);
            foreach (GameObject g in s_assets.ToArray())
                MarkDestroyed(g);
            s_objects.Clear();
            s_assets.Clear();
            s_buildPending.Clear();
            s_pendingDestroy.Clear();
            s_invokes.Clear();
            s_routines.Clear();
            Resources.s_cache.Clear();
            s_buildDepth = 0;
            s_assetDepth = 0;
            s_sceneIndex = -1;
            s_pendingScene = -1;
            Time.s_time = 0;
            Time.deltaTime = 0f;
            Time.s_frame = 0;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.lastOpenedURL = null;
            PlayerPrefs.Forget();
            Errors.Clear();
        }

        /// <summary>One frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.s_time += dt;
            Time.s_frame++;

            foreach (MonoBehaviour mb in LiveBehaviours())
                if (!mb.m_started && Runs(mb))
                {
                    mb.m_started = true;
                    object r = CallMessage(mb, "Start");
                    if (r is IEnumerator)
                        StartCoroutine(mb, (IEnumerator)r, null);
                }
            // Step sends only Start and Update to behaviours; Unity also calls FixedUpdate and
            // LateUpdate each frame, and this stub has no such calls here.
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.m_started && Runs(mb))
                    CallMessage(mb, "Update");

            RunInvokes();
            RunRoutines();
            EndOfFrame();
        }

        /// <summary>Steps frames of dt until the given game time has passed.</summary>
        public static void RunFor(float seconds, float dt = 0.05f)
        {
            double end = Time.s_time + seconds - Eps;
            while (Time.s_time < end)
                Step((float)Math.Min(dt, Math.Max(end + Eps - Time.s_time, 1e-4)));
        }

        /// <summary>The app ends: OnApplicationQuit on every live (awakened, not destroyed) behaviour that has one.</summary>
        public static void Quit()
        {
            // Unity also sends OnDisable and OnDestroy to the remaining objects when the
            // application quits, while this stub only sends OnApplicationQuit and destroys
            // nothing.
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.m_awakened && !mb.m_destroyed)
                    CallMessage(mb, "OnApplicationQuit");
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.m_destroyed && mb.m_awakened && mb.enabled && mb.m_gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in s_objects)
                foreach (Component c in g.m_components)
                    if (c is MonoBehaviour)
                        list.Add((MonoBehaviour)c);
            return list;
        }

        static void EndOfFrame()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] list = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in list)
                    DestroyNow(o);
            }
            if (s_pendingScene >= 0)
            {
                int index = s_pendingScene;
                s_pendingScene = -1;
                LoadSceneNow(index);
            }
        }

        static void LoadSceneNow(int index)
        {
            foreach (GameObject g in s_objects.ToArray())
                if ((object)g.transform.m_parent == null && !g.m_dontDestroy && !g.m_destroyed)
                    DestroyNow(g);
            s_sceneIndex = index;
            StandIn.Scenes.Build(index);
        }

        // ---- building ------------------------------------------------------------------------

        /// <summary>From here to the matching EndBuild, adding components calls no Awake (builders set fields first).</summary>
        public static void BeginBuild()
        {
            s_buildDepth++;
        }

        /// <summary>Ends a build; at the outermost EndBuild each active component made during the build gets Awake
        /// (root's tree first).</summary>
        public static void EndBuild(GameObject root)
        {
            if (s_buildDepth > 0)
                s_buildDepth--;
            if (s_buildDepth > 0)
                return;
            List<GameObject> pending = s_buildPending;
            s_buildPending = new List<GameObject>();
            if ((object)root != null && !root.m_isAsset)
                AwakeTree(root);
            foreach (GameObject g in pending)
                if (!g.m_destroyed && g.activeInHierarchy)
                    AwakeObject(g);
        }

        /// <summary>Runs a builder whose objects become assets (templates outside the scene: no Awake/Start/Update).</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            s_assetDepth++;
            try { return build(); }
            finally { s_assetDepth--; }
        }

        internal static Object LoadPrefab(string name)
        {
            return BuildAsset(() => StandIn.Prefabs.Build(name));
        }

        internal static void Register(GameObject g)
        {
            if (s_assetDepth > 0)
            {
                g.m_isAsset = true;
                s_assets.Add(g);
                return;
            }
            s_objects.Add(g);
            if (s_buildDepth > 0)
                s_buildPending.Add(g);
        }

        static void AwakeTree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            TreeOf(root, tree);
            foreach (GameObject g in tree)
                if (!g.m_destroyed && g.activeInHierarchy)
                    AwakeObject(g);
        }

        static void TreeOf(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform c in g.transform.m_children)
                TreeOf(c.m_gameObject, list);
        }

        static void AwakeObject(GameObject g)
        {
            foreach (Component c in g.m_components.ToArray())
                AwakeComponent(c);
        }

        static void AwakeComponent(Component c)
        {
            if (c.m_awakened || c.m_destroyed)
                return;
            c.m_awakened = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb == null)
                return;
            CallMessage(mb, "Awake");
            if (mb.enabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
                CallMessage(mb, "OnEnable");
        }

        static bool Building { get { return s_buildDepth > 0 || s_assetDepth > 0; } }

        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == typeof(Transform))
                return g.transform;
            // Unlike Unity, which also adds any components named by RequireComponent on the added
            // type, this stub creates and adds only the requested type.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = g;
            g.m_components.Add(c);
            if (!Building && g.activeInHierarchy)
                AwakeComponent(c);
            return c;
        }

        internal static void SetActive(GameObject g, bool value)
        {
            if (g.m_activeSelf == value)
                return;
            List<GameObject> tree = new List<GameObject>();
            TreeOf(g, tree);
            bool[] before = new bool[tree.Count];
            for (int i = 0; i < tree.Count; i++)
                before[i] = tree[i].activeInHierarchy;
            g.m_activeSelf = value;
            if (g.m_isAsset)
                return;
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject t = tree[i];
                bool now = t.activeInHierarchy;
                if (before[i] && !now)
                {
                    foreach (Component c in t.m_components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if ((object)mb == null || !mb.m_awakened)
                            continue;
                        if (mb.enabled)
                            CallMessage(mb, "OnDisable");
                        StopCoroutines(mb, null);
                    }
                }
                else if (!before[i] && now && !Building)
                {
                    foreach (Component c in t.m_components.ToArray())
                    {
                        if (!c.m_awakened)
                            AwakeComponent(c);
                        else if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
                            CallMessage((MonoBehaviour)c, "OnEnable");
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if ((object)mb == null || !mb.m_awakened || mb.m_destroyed || !mb.m_gameObject.activeInHierarchy)
                return;
            CallMessage(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        // ---- messages ------------------------------------------------------------------------

        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>The instance method of that name with no parameters, of any visibility, on the type or a base type.</summary>
        public static MethodInfo FindMethod(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (s_methods.TryGetValue(key, out m))
                return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == 0 && !mi.IsGenericMethodDefinition)
                    {
                        m = mi;
                        break;
                    }
            s_methods[key] = m;
            return m;
        }

        internal static object CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null)
                return null;
            return Call(mb, m, null);
        }

        static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Debug.LogException(e);
                return null;
            }
        }

        // ---- Invoke --------------------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            InvokeEntry e = new InvokeEntry();
            e.target = mb;
            e.method = method;
            e.due = Time.s_time + Math.Max(0f, time);
            s_invokes.Add(e);
        }

        static void RunInvokes()
        {
            while (true)
            {
                InvokeEntry next = null;
                foreach (InvokeEntry e in s_invokes)
                    if (e.due <= Time.s_time + Eps && (next == null || e.due < next.due))
                        next = e;
                if (next == null)
                    return;
                s_invokes.Remove(next);
                if (next.target.m_destroyed)
                    continue;
                MethodInfo m = FindMethod(next.target.GetType(), next.method);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
                else
                    Call(next.target, m, null);
            }
        }

        // ---- coroutines ----------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null)
                return null;
            // Unity logs this error for any object that is inactive in the hierarchy, prefab
            // assets included, but this stub also lets assets start coroutines, and any object
            // while a build or asset build is open.
            if (!mb.m_gameObject.activeInHierarchy && !mb.m_gameObject.m_isAsset && !Building)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine();
            r.owner = mb;
            r.name = name;
            r.stack.Push(routine);
            r.handle = new Coroutine();
            r.handle.m_routine = r;
            s_routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName)
        {
            MethodInfo m = null;
            for (Type t = mb.GetType(); t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
                    if (mi.Name == methodName && mi.GetParameters().Length == 0)
                    {
                        m = mi;
                        break;
                    }
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object r = Call(mb, m, null);
            return StartCoroutine(mb, r as IEnumerator, methodName);
        }

        // By name: those started by that method name; null: all of the behaviour's coroutines.
        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (Routine r in s_routines)
                if ((object)r.owner == (object)mb && (name == null || r.name == name))
                    r.done = true;
        }

        static void Advance(Routine r)
        {
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Errors.Add(e);
                    Debug.LogException(e);
                    r.done = true;
                    return;
                }
                if (r.done)
                    return;
                if (!moved)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                        r.done = true;
                    continue;
                }
                object y = top.Current;
                r.resumeFrame = Time.s_frame + 1;
                r.resumeTime = 0;
                r.waitFor = null;
                if (y is WaitForSeconds)
                    r.resumeTime = Time.s_time + ((WaitForSeconds)y).m_seconds;
                else if (y is Coroutine)
                {
                    r.waitFor = ((Coroutine)y).m_routine as Routine;
                    if (r.waitFor != null && r.waitFor.done)
                        continue;
                    r.resumeFrame = Time.s_frame;
                }
                else if (y is IEnumerator)
                {
                    r.stack.Push((IEnumerator)y);
                    continue;
                }
                // Any other yielded value, such as WaitForEndOfFrame or WaitForFixedUpdate,
                // resumes on the next frame in this stub, whereas Unity resumes WaitForEndOfFrame
                // at the end of the current frame.
                return;
            }
        }

        static void RunRoutines()
        {
            foreach (Routine r in s_routines.ToArray())
            {
                if (r.done)
                    continue;
                if (r.owner.m_destroyed || !r.owner.m_gameObject.activeInHierarchy)
                {
                    r.done = true;
                    continue;
                }
                if (Time.s_frame < r.resumeFrame || Time.s_time + Eps < r.resumeTime)
                    continue;
                if (r.waitFor != null && !r.waitFor.done)
                    continue;
                Advance(r);
            }
            s_routines.RemoveAll(r => r.done);
        }

        // ---- Find ----------------------------------------------------------------------------

        internal static GameObject Find(string name)
        {
            foreach (GameObject g in s_objects)
            {
                if (g.m_destroyed || !g.activeInHierarchy)
                    continue;
                if (name.IndexOf('/') < 0)
                {
                    if (g.name == name)
                        return g;
                    continue;
                }
                string path = g.name;
                for (Transform t = g.transform.m_parent; (object)t != null; t = t.m_parent)
                    path = t.name + "/" + path;
                if (name.StartsWith("/") ? path == name.Substring(1) : (path == name || path.EndsWith("/" + name)))
                    return g;
            }
            return null;
        }

        /// <summary>The live scene objects (including DontDestroyOnLoad ones), in creation order.</summary>
        public static IList<GameObject> SceneObjects { get { return s_objects.AsReadOnly(); } }

        // ---- Destroy -------------------------------------------------------------------------

        internal static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (obj.m_pendingDestroy)
                return;
            obj.m_pendingDestroy = true;
            s_pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            GameObject g = obj as GameObject;
            Component comp = obj as Component;
            if ((object)g != null)
            {
                if (g.m_isAsset)
                {
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    return;
                }
                List<GameObject> tree = new List<GameObject>();
                TreeOf(g, tree);
                foreach (GameObject t in tree)
                    foreach (Component c in t.m_components.ToArray())
                        DestroyCallbacks(c);
                Transform p = g.transform.m_parent;
                if ((object)p != null)
                    p.m_children.Remove(g.transform);
                g.transform.m_parent = null;
                foreach (GameObject t in tree)
                    MarkDestroyed(t);
            }
            else if ((object)comp != null)
            {
                if (comp is Transform || comp.m_destroyed)
                    return;
                DestroyCallbacks(comp);
                comp.m_gameObject.m_components.Remove(comp);
                comp.m_destroyed = true;
            }
            else
                obj.m_destroyed = true;
        }

        static void DestroyCallbacks(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb == null || !mb.m_awakened || mb.m_destroyed)
                return;
            if (mb.enabled && mb.m_gameObject.activeInHierarchy)
                CallMessage(mb, "OnDisable");
            CallMessage(mb, "OnDestroy");
        }

        static void MarkDestroyed(GameObject g)
        {
            g.m_destroyed = true;
            foreach (Component c in g.m_components)
                c.m_destroyed = true;
            if (g.m_isAsset)
                s_assets.Remove(g);
            else
                s_objects.Remove(g);
        }

        // ---- Instantiate ---------------------------------------------------------------------

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if ((object)srcGo == null && original is Component)
                srcGo = ((Component)original).gameObject;
            if ((object)srcGo == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            s_buildDepth++;     // no Awake until every field is copied
            try
            {
                root = CloneObject(srcGo, null, map, pairs);
                root.name = srcGo.name + "(Clone)";
                foreach (KeyValuePair<Component, Component> p in pairs)
                    CopyFields(p.Key, p.Value, map);
                if ((object)parent != null)
                    root.transform.SetParent(parent, false);
            }
            finally
            {
                s_buildDepth--;
                if (s_buildDepth == 0)
                    s_buildPending.Clear();
            }
            if (!root.m_isAsset && !Building)
                AwakeTree(root);
            object result;
            map.TryGetValue(original, out result);
            return (Object)result;
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name);
            dst.m_activeSelf = src.m_activeSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.localEulerAngles = src.transform.localEulerAngles;
            if ((object)parent != null)
            {
                dst.transform.m_parent = parent;
                parent.m_children.Add(dst.transform);
            }
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.m_gameObject = dst;
                dst.m_components.Add(d);
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (Transform child in src.transform.m_children.ToArray())
                CloneObject(child.m_gameObject, dst.transform, map, pairs);
            return dst;
        }

        static bool IsStandIn(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns.StartsWith("UnityEngine") || ns.StartsWith("StandIn") || t.IsDefined(typeof(StandInComponentAttribute), true);
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsStatic)
                return false;
            if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                return SerializableType(f.FieldType);
            // backing field of a public auto-property
            if (f.Name.StartsWith("<") && f.Name.EndsWith(">k__BackingField"))
            {
                // Unity copies an auto-property's backing field only when it is marked with field:
                // SerializeField, which the check above already covers, but this stub also copies
                // the backing field of any auto-property with a public getter.
                PropertyInfo p = f.DeclaringType.GetProperty(f.Name.Substring(1, f.Name.IndexOf('>') - 1), AnyInstance | BindingFlags.DeclaredOnly);
                return p != null && p.GetMethod != null && p.GetMethod.IsPublic && SerializableType(f.FieldType);
            }
            return false;
        }

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            // Arrays and lists recurse on their element type, so this stub treats multidimensional
            // arrays, jagged arrays and lists of arrays or lists as serialized, which Unity does
            // not serialize.
            if (t.IsArray)
                return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return SerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract)
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || IsStandIn(t);
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool all = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                    if (all || IsSerialized(f))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null)
                return null;
            object mapped;
            if (map.TryGetValue(v, out mapped))
                return mapped;
            if (v is Object)
                return v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType)
                return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is Delegate)
            {
                Delegate result = null;
                foreach (Delegate d in ((Delegate)v).GetInvocationList())
                {
                    object target;
                    Delegate nd = d.Target != null && map.TryGetValue(d.Target, out target)
                        ? Delegate.CreateDelegate(t, target, d.Method) : d;
                    result = Delegate.Combine(result, nd);
                }
                return result;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object o in (IList)v)
                    list.Add(CopyValue(o, map));
                return list;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable) || IsStandIn(t))
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                // The map keeps a plain object shared or cyclic in the copy; Unity, without
                // SerializeReference, gives each field its own copy.
                map[v] = n;
                // Every field of the object is copied, private and NonSerialized ones included,
                // whereas Unity applies its usual field rules inside a serializable class too.
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (FieldInfo f in bt.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                        f.SetValue(n, CopyValue(f.GetValue(v), map));
                return n;
            }
            return v;
        }
    }
}
