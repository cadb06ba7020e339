// Stand-in for the Unity engine: the player loop. StandIn is a stand-in-only API (no such class in Unity): the host and
// the tests use it to run frames, reset the world, build objects from prefab text and hand scene loads to the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        /// <summary>
        /// Seconds of one frame (scaled by Time.timeScale for Time.deltaTime).
        /// </summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>
        /// Folder of the game's Resources (prefab, json and txt files).
        /// </summary>
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Builds the root objects of a scene the game loads by name (set by the host).
        /// </summary>
        public static Action<string> SceneLoader;

        private static List<GameObject> s_Roots = new List<GameObject>();
        private static List<Behaviour> s_Behaviours = new List<Behaviour>();
        private static List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        private static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        private static string s_PendingScene;
        private static AsyncOperation s_PendingOperation;

        private class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        // ---- frames ----

        /// <summary>
        /// Destroys every object and clears time, input, pending work and cached assets.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray())
            {
                DestroyNow(go);
            }
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_PendingScene = null;
            s_PendingOperation = null;
            SceneLoader = null;
            Time.Reset();
            Input.Reset();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            Physics.Reset();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Runs frames until that much unscaled time has passed.
        /// </summary>
        public static void RunSeconds(float seconds)
        {
            RunFrames(Mathf.CeilToInt(seconds / FrameTime - 0.001f));
        }

        /// <summary>
        /// One frame: scene load, Start, FixedUpdate, triggers, Update, coroutines, Invoke, LateUpdate, end of frame, Destroy.
        /// </summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            LoadPendingScene();
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b is MonoBehaviour && !b.m_Started && b.m_Awoken && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    if (Call(b, "Start", null) is IEnumerator routine)
                    {
                        StartCoroutine((MonoBehaviour)b, routine, null);
                    }
                }
            }
            // FixedUpdate and the trigger check run exactly once per frame, while Unity runs them
            // zero or more times a frame on its fixed timestep.
            CallAll("FixedUpdate");
            Physics.Step();
            CallAll("Update");
            RunCoroutines(false);
            RunInvokes();
            CallAll("LateUpdate");
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.isActiveAndEnabled)
                {
                    b.StandInTick(Time.deltaTime);
                }
            }
            RunCoroutines(true);
            RunDestroys();
            Input.EndFrame();
        }

        private static void CallAll(string method)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b is MonoBehaviour && b.m_Started && b.isActiveAndEnabled)
                {
                    Call(b, method, null);
                }
            }
        }

        // ---- scenes ----

        internal static AsyncOperation RequestScene(string name)
        {
            s_PendingScene = name;
            s_PendingOperation = new AsyncOperation();
            return s_PendingOperation;
        }

        private static void LoadPendingScene()
        {
            if (s_PendingScene == null)
            {
                return;
            }
            string name = s_PendingScene;
            AsyncOperation op = s_PendingOperation;
            if (!op.allowSceneActivation)
            {
                op.progress = 0.9f;
                return;
            }
            s_PendingScene = null;
            foreach (GameObject go in s_Roots.ToArray())
            {
                if (!go.m_DontDestroy)
                {
                    DestroyNow(go);
                }
            }
            Application.loadedLevelName = name;
            SceneLoader?.Invoke(name);
            op.progress = 1f;
            op.isDone = true;
        }

        // ---- hierarchy and lifecycle ----

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go))
            {
                s_Roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        /// <summary>
        /// Every live object, depth first from the roots.
        /// </summary>
        public static IEnumerable<GameObject> AllLiveObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                foreach (Transform t in root.transform.GetComponentsInChildren<Transform>(true))
                {
                    yield return t.gameObject;
                }
            }
        }

        internal static void Register(Component c)
        {
            if (c is Behaviour b && c.m_GameObject.m_Live)
            {
                s_Behaviours.Add(b);
            }
        }

        /// <summary>
        /// Dispatches Awake/OnEnable or OnDisable where activeInHierarchy changed, down the tree.
        /// </summary>
        internal static void RefreshActive(GameObject go)
        {
            if (!go.m_Live || go.m_Destroyed)
            {
                return;
            }
            bool now = go.activeInHierarchy;
            if (now != go.m_Dispatched)
            {
                go.m_Dispatched = now;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (go.m_Dispatched != now)
                    {
                        break;
                    }
                    if (now)
                    {
                        Awaken(c);
                    }
                    else
                    {
                        Disable(c);
                        StopCoroutines(c, co => true);
                    }
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                RefreshActive(child.gameObject);
            }
        }

        internal static void Awaken(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour)
                {
                    Call(c, "Awake", null);
                }
            }
            RefreshEnabled(c as Behaviour);
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            if (b == null || !b.m_Awoken || !b.m_GameObject.m_Dispatched)
            {
                return;
            }
            if (b.m_Enabled && !b.m_EnableDispatched)
            {
                b.m_EnableDispatched = true;
                if (b is MonoBehaviour)
                {
                    Call(b, "OnEnable", null);
                }
            }
            else if (!b.m_Enabled)
            {
                Disable(b);
            }
        }

        private static void Disable(Component c)
        {
            if (c is Behaviour b && b.m_EnableDispatched)
            {
                b.m_EnableDispatched = false;
                if (b is MonoBehaviour)
                {
                    Call(b, "OnDisable", null);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> entry in s_DestroyQueue.ToArray())
            {
                if (entry.Value <= Time.time + 0.0001f)
                {
                    s_DestroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyTree(go);
                Transform p = go.transform.m_Parent;
                if (p != null)
                {
                    p.m_Children.Remove(go.transform);
                }
                s_Roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else if (!(obj is Component))
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c);
            }
            go.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            Disable(c);
            if (c is MonoBehaviour && c.m_Awoken)
            {
                Call(c, "OnDestroy", null);
            }
            c.m_Destroyed = true;
            if (c is Behaviour b)
            {
                s_Behaviours.Remove(b);
            }
        }

        // ---- reflection calls ----

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.FullName + ":" + name + ":" + paramCount;
            if (s_Methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == paramCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>
        /// Calls a message method (0 or 1 argument); an exception is logged and the frame goes on, as in Unity.
        /// </summary>
        internal static object Call(Component c, string method, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), method, arg == null ? 0 : 1) ?? FindMethod(c.GetType(), method, arg == null ? 1 : 0);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static bool Send(GameObject go, string method, object arg)
        {
            bool received = false;
            if (!go.activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_Destroyed && (FindMethod(c.GetType(), method, 0) != null || FindMethod(c.GetType(), method, 1) != null))
                {
                    received = true;
                    Call(c, method, arg);
                }
            }
            return received;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.m_GameObject.m_Live || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Component owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Owner == owner && match(co))
                {
                    co.m_Done = true;
                    s_Coroutines.Remove(co);
                }
            }
        }

        private static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    co.m_Done = true;
                    break;
                }
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    break;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    continue;
                }
                object wait = top.Current;
                if (wait is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = wait;
                co.m_WaitFrame = Time.frameCount;
                co.m_WaitUntil = wait is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
                return;
            }
            s_Coroutines.Remove(co);
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || Time.frameCount <= co.m_WaitFrame)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time + 0.0001f >= co.m_WaitUntil;
            }
            if (w is Coroutine other)
            {
                return other.m_Done;
            }
            if (w is AsyncOperation op)
            {
                return op.isDone;
            }
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    s_Coroutines.Remove(co);
                }
                else if (co.m_Owner == null || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    s_Coroutines.Remove(co);
                }
                else if (Ready(co, endOfFrame))
                {
                    Advance(co);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => e.owner == owner && e.method == method);
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.owner == null)
                {
                    s_Invokes.Remove(e);
                }
                else if (e.due <= Time.time + 0.0001f)
                {
                    if (e.repeat > 0f)
                    {
                        e.due += e.repeat;
                    }
                    else
                    {
                        s_Invokes.Remove(e);
                    }
                    Call(e.owner, e.method, null);
                }
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldStays, Pose? pose)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            MakeLive(root);
            if (parent != null)
            {
                root.transform.m_Parent = parent;
                parent.m_Children.Add(root.transform);
                if (worldStays)
                {
                    root.transform.position = src.transform.position;
                    root.transform.rotation = src.transform.rotation;
                }
            }
            else
            {
                AddRoot(root);
            }
            if (pose.HasValue)
            {
                root.transform.position = pose.Value.position;
                root.transform.rotation = pose.Value.rotation;
            }
            RefreshActive(root);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            RectTransform srcRect = (RectTransform)src.transform;
            RectTransform dstRect = (RectTransform)dst.transform;
            dstRect.sizeDelta = srcRect.sizeDelta;
            dstRect.anchorMin = srcRect.anchorMin;
            dstRect.anchorMax = srcRect.anchorMax;
            dstRect.pivot = srcRect.pivot;
            foreach (Component c in src.m_Components)
            {
                if (!(c is Transform) && !c.m_Destroyed)
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.m_GameObject = dst;
                    dst.m_Components.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in src.transform.m_Children)
            {
                Transform t = CloneTree(child.gameObject, map).transform;
                t.m_Parent = dst.transform;
                dst.transform.m_Children.Add(t);
            }
            return dst;
        }

        private static void MakeLive(GameObject go)
        {
            go.m_Live = true;
            foreach (Component c in go.m_Components)
            {
                Register(c);
            }
            foreach (Transform child in go.transform.m_Children)
            {
                MakeLive(child.gameObject);
            }
        }

        private static bool IsGameType(Type t)
        {
            return t.Assembly.GetName().Name == "Assembly-CSharp";
        }

        /// <summary>
        /// The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized].
        /// </summary>
        private static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !f.IsLiteral
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        private static IEnumerable<FieldInfo> Fields(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        private static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType(), typeof(Component)))
            {
                // On the game's own component types only serialized fields reach the clone, as in
                // Unity; on any other component type every field is copied, whether or not it is
                // serialized.
                if (!IsGameType(f.DeclaringType) || IsSerialized(f))
                {
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
                }
            }
        }

        private static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null)
            {
                return null;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || depth > 8)
            {
                return v;
            }
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    list.Add(CloneValue(item, map, depth + 1));
                }
                return list;
            }
            // Values of core-library types such as Dictionary, and of classes that are not
            // serializable, are shared with the original by reference, while Unity leaves fields
            // it cannot serialize at their initial value in the clone.
            if (t.Assembly == typeof(object).Assembly || !(t.IsSerializable || t.Assembly == typeof(Object).Assembly))
            {
                return v;
            }
            object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
            foreach (FieldInfo f in Fields(t, null))
            {
                f.SetValue(clone, CloneValue(f.GetValue(v), map, depth + 1));
            }
            return clone;
        }

        // ---- prefab text ----

        /// <summary>
        /// Builds a live object from prefab text (the format of Resources/*.prefab): what the host uses for scene objects.
        /// </summary>
        public static GameObject Build(string name, string prefabText)
        {
            GameObject asset = BuildAsset(name, prefabText);
            GameObject live = (GameObject)Clone(asset, null, false, null);
            live.name = name;
            return live;
        }

        /// <summary>
        /// Prefab text: one component type name a line; "Type.field = value" sets a field (JSON for arrays and
        /// objects); "Type.field = N" on an array/list of references makes N blank children (named field0, field1 ...);
        /// "Type.field = a/b, c" points references at objects by path (made where they are not there; "/" is the root),
        /// "= None" leaves one empty, "= Resources/path" points one at a prefab or other asset under Resources (as the editor
        /// sets it); "Type[1].field = value" sets a field of the second component of that type;
        /// "Type.field.member = value" sets a member of a serializable object the field holds ("Type.field.i.member": its i-th).
        /// Unset references are filled with blank children (named after the field); "child/path/Type" adds a component
        /// to one (making the path's objects that are not there) and "child/path/Type.field = value" sets one of its fields; "GameObject.tag = T", "Transform.localPosition = (x, y, z)" and the like set an object's own values.
        /// </summary>
        internal static GameObject BuildAsset(string name, string prefabText)
        {
            GameObject go = new GameObject(name, false);
            List<string> lines = prefabText.Split('\n').Select(l => l.Trim())
                .Where(l => l.Length > 0 && !l.StartsWith("#") && !l.StartsWith("//")).ToList();
            foreach (string line in lines.Where(l => l.IndexOf('=') < 0 && l.IndexOf('/') < 0))
            {
                AddNamedComponent(name, go, line);
            }
            Fill(go, 0);
            foreach (string line in lines.Where(l => l.IndexOf('=') >= 0 || l.IndexOf('/') >= 0))
            {
                int eq = line.IndexOf('=');
                string lhs = eq < 0 ? line : line.Substring(0, eq).Trim();
                int slash = lhs.LastIndexOf('/');
                Transform target = slash < 0 ? go.transform : go.transform.Find(lhs.Substring(0, slash));
                if (target == null && eq < 0)
                {
                    target = (Transform)Reference(go, lhs.Substring(0, slash), typeof(Transform));
                }
                lhs = lhs.Substring(slash + 1);
                if (eq < 0)
                {
                    if (target != null && AddNamedComponent(name, target.gameObject, lhs))
                    {
                        Fill(target.gameObject, 1);
                    }
                    continue;
                }
                int dot = lhs.IndexOf('.');
                object owner = target == null ? null : lhs.StartsWith("GameObject.") ? (object)target.gameObject : lhs.StartsWith("Transform.") ? target : null;
                PropertyInfo property = owner?.GetType().GetProperty(lhs.Substring(dot + 1));
                if (property != null)
                {
                    property.SetValue(owner, ParseScalar(property.PropertyType, line.Substring(eq + 1).Trim()));
                    continue;
                }
                // "Type[i].field": the i-th component of that type on the object
                string[] typeAndIndex = dot < 0 ? null : lhs.Substring(0, dot).TrimEnd(']').Split('[');
                object holder = dot < 0 || target == null ? null : target.gameObject.m_Components.Where(x => x.GetType().Name == typeAndIndex[0])
                    .ElementAtOrDefault(typeAndIndex.Length > 1 ? int.Parse(typeAndIndex[1]) : 0);
                string member = lhs.Substring(dot + 1);
                int inner = member.IndexOf('.');
                while (holder != null && inner > 0)
                {
                    holder = holder is IList items && int.TryParse(member.Substring(0, inner), out int i) ? items[i]
                        : Fields(holder.GetType(), typeof(Component)).FirstOrDefault(x => x.Name == member.Substring(0, inner))?.GetValue(holder);
                    member = member.Substring(inner + 1);
                    inner = member.IndexOf('.');
                }
                FieldInfo f = holder == null ? null : Fields(holder.GetType(), typeof(Component)).FirstOrDefault(x => x.Name == member);
                if (f == null)
                {
                    Debug.LogError("Prefab " + name + ": no field " + line);
                    continue;
                }
                f.SetValue(holder, ParseValue(target.gameObject, f, line.Substring(eq + 1).Trim()));
            }
            return go;
        }

        private static bool AddNamedComponent(string prefab, GameObject go, string typeName)
        {
            Type type = FindType(typeName);
            if (type == null)
            {
                Debug.LogError("Prefab " + prefab + ": no component type " + typeName);
                return false;
            }
            if (!typeof(Transform).IsAssignableFrom(type))
            {
                go.AddComponent(type);
            }
            return true;
        }

        private static bool IsReference(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        private static Type ElementType(Type t)
        {
            if (t.IsArray)
            {
                return t.GetElementType();
            }
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        private static object ParseValue(GameObject go, FieldInfo f, string text)
        {
            Type t = f.FieldType;
            Type element = ElementType(t);
            if (text.StartsWith("[") || text.StartsWith("{"))
            {
                return System.Text.Json.JsonSerializer.Deserialize(text, t, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
            }
            if (text.StartsWith("Resources/"))
            {
                return Resources.Load(text.Substring(10), t);
            }
            if (IsReference(t))
            {
                return text == "None" ? null : Reference(go, text, t);
            }
            if (element == null)
            {
                return ParseScalar(t, text);
            }
            int n = 0;
            string[] parts = IsReference(element) && int.TryParse(text, out n) ? null : text.Length == 0 ? new string[0] : text.Split(',');
            Array items = Array.CreateInstance(element, parts == null ? n : parts.Length);
            for (int i = 0; i < items.Length; i++)
            {
                items.SetValue(parts == null ? BlankChild(go, f.Name + i, element, 0)
                    : IsReference(element) ? Reference(go, parts[i].Trim(), element) : ParseScalar(element, parts[i].Trim()), i);
            }
            if (t.IsArray)
            {
                return items;
            }
            IList list = (IList)Activator.CreateInstance(t);
            foreach (object item in items)
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// The object at a path below go (made where it is not there), or its component of the type.
        /// </summary>
        private static object Reference(GameObject go, string path, Type type)
        {
            Transform t = go.transform;
            // a path that starts with "/" starts at the prefab's root
            while (path.StartsWith("/") && t.m_Parent != null)
            {
                t = t.m_Parent;
            }
            foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                t = t.Find(part) ?? ((GameObject)BlankChild(t.gameObject, part, typeof(GameObject), 3)).transform;
            }
            if (type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type))
            {
                return type == typeof(GameObject) ? (object)t.gameObject : t;
            }
            return t.gameObject.GetComponent(type) ?? t.gameObject.AddComponent(type);
        }

        private static object ParseScalar(Type t, string text)
        {
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            if (t == typeof(string))
            {
                return text.Trim('"');
            }
            if (t.IsEnum)
            {
                return Enum.Parse(t, text, true);
            }
            if (t == typeof(Vector3) || t == typeof(Vector2))
            {
                float[] v = text.Trim('(', ')').Split(',').Select(s => float.Parse(s, inv)).ToArray();
                return t == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
            }
            return Convert.ChangeType(text, t, inv);
        }

        private static object BlankChild(GameObject parent, string name, Type type, int depth)
        {
            GameObject child = new GameObject(name, false);
            child.transform.m_Parent = parent.transform;
            parent.transform.m_Children.Add(child.transform);
            if (type == typeof(GameObject))
            {
                return child;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return child.transform;
            }
            Component c = child.AddComponent(type);
            if (depth < 3)
            {
                Fill(child, depth + 1);
            }
            return c;
        }

        /// <summary>
        /// What the editor would have set: blank children for unset references of the game's components,
        /// blank placeholders for missing art, empty arrays/lists and strings, new [Serializable] objects.
        /// </summary>
        private static void Fill(GameObject go, int depth)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!IsGameType(c.GetType()))
                {
                    continue;
                }
                foreach (FieldInfo f in Fields(c.GetType(), typeof(Component)))
                {
                    if (!IsSerialized(f) || f.IsDefined(typeof(HideInInspector), false) || f.GetValue(c) != null && !(f.GetValue(c) is Object o && o == null))
                    {
                        continue;
                    }
                    Type t = f.FieldType;
                    if (IsReference(t))
                    {
                        if (!t.IsAbstract)
                        {
                            // An unset component or GameObject reference gets a new blank child
                            // here, while in Unity an unassigned reference stays null.
                            f.SetValue(c, BlankChild(go, f.Name, t, depth));
                        }
                    }
                    else if (typeof(Object).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        Object placeholder = (Object)Activator.CreateInstance(t, true);
                        placeholder.name = f.Name;
                        f.SetValue(c, placeholder);
                    }
                    else if (t == typeof(string))
                    {
                        f.SetValue(c, "");
                    }
                    else if (t.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                    }
                    else if (ElementType(t) != null || t.IsSerializable && t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                        && t.Assembly != typeof(object).Assembly && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        f.SetValue(c, Activator.CreateInstance(t));
                    }
                }
            }
        }

        /// <summary>
        /// A component type by name, in any loaded assembly (the game's first).
        /// </summary>
        public static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out Type found))
            {
                return found;
            }
            try
            {
                AppDomain.CurrentDomain.Load("Assembly-CSharp");
            }
            catch (Exception)
            {
            }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    found = found ?? asm.GetTypes().FirstOrDefault(t => (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t));
                }
                catch (ReflectionTypeLoadException)
                {
                }
            }
            s_Types[name] = found;
            return found;
        }
    }
}
