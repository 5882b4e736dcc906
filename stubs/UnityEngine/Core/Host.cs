// Stand-in for the Unity engine's player loop (no Unity here): object registry, Awake/OnEnable/Start/Update order,
// coroutines, Invoke, Destroy at frame end, Instantiate, scene loads through builders the start registers, triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(Collider trigger, Collider other)> overlaps = new List<(Collider, Collider)>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        static readonly HashSet<(Collider trigger, Collider other)> typed = new HashSet<(Collider, Collider)>();
        static int building;
        static int pendingScene = -1;
        static AsyncOperation pendingOp;
        static float fixedAccumulator;

        /// <summary>Length of one frame in real seconds.</summary>
        public static float FrameTime = 0.02f;
        public static bool QuitRequested;
        public static int ActiveScene = -1;
        /// <summary>Exceptions thrown by game code during messages, coroutines and Invoke (Unity logs them and goes on).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static TextWriter Out = Console.Out;

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);
        public static string SceneName(int index) => scenes.TryGetValue(index, out var s) ? s.name : "";
        public static int SceneIndex(string name) => scenes.Where(kv => kv.Value.name == name).Select(kv => kv.Key).DefaultIfEmpty(-1).First();
        public static int SceneCount => scenes.Count;

        /// <summary>Drops every object, the time and the scene registry: a fresh engine (tests call it first).</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); awoken.Clear(); started.Clear(); coroutines.Clear(); invokes.Clear();
            pendingDestroy.Clear(); scenes.Clear(); overlaps.Clear(); typed.Clear(); colliders.Clear(); Errors.Clear();
            building = 0; pendingScene = -1; pendingOp = null; fixedAccumulator = 0; ActiveScene = -1; QuitRequested = false;
            Time.ResetClock(); Input.Reset(); PlayerPrefs.Reload();
        }

        // ---------- registry ----------
        internal static void Register(GameObject g) { g.sceneIndex = ActiveScene; objects.Add(g); }
        public static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToArray();
        internal static IEnumerable<GameObject> Roots() => AllObjects().Where(g => g.transform.parent == null);
        internal static IEnumerable<Object> FindObjects(Type t, bool includeInactive)
        {
            foreach (var g in AllObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (t.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.components.ToArray())
                    if (!c.destroyed && t.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || true)) yield return c;
            }
        }
        public static bool IsBuilding => building > 0;
        internal static bool IsAwake(Component c) => awoken.Contains(c);

        // ---------- messages ----------
        public static MethodInfo FindMethod(Type type, string name, int argCount = -1)
        {
            var key = (type, name + "#" + argCount);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name).ToArray();
                if (ms.Length == 0) continue;
                m = argCount < 0 ? ms.OrderBy(x => x.GetParameters().Length).First()
                    : ms.FirstOrDefault(x => x.GetParameters().Length == argCount) ?? ms.OrderBy(x => x.GetParameters().Length).First();
            }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a message method by name, as Unity does; returns whether the component has it.</summary>
        public static bool Call(Component c, string method, object arg, bool withArg)
        {
            var m = FindMethod(c.GetType(), method, withArg ? 1 : 0);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                var r = m.Invoke(c, args);
                // Any message method returning IEnumerator becomes a coroutine here, Awake and
                // Update included. Unity runs only some messages, such as Start, as coroutines.
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex, c.GetType().Name + "." + method); }
            catch (ArgumentException ex) { Report(ex, c.GetType().Name + "." + method); }
            return true;
        }

        public static void Report(Exception ex, string where)
        {
            Errors.Add(ex);
            Out.WriteLine("Exception in " + where + ": " + ex.GetType().Name + ": " + ex.Message);
            if (Environment.GetEnvironmentVariable("UNITY_STUB_TRACE") == "1") Out.WriteLine(ex.StackTrace);
        }

        static void AwakeComponent(Component c)
        {
            if (c.destroyed || awoken.Contains(c)) return;
            awoken.Add(c);
            Call(c, "Awake", null, false);
            if (!c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabledField)) Call(c, "OnEnable", null, false);
        }

        internal static void ComponentAdded(Component c)
        {
            if (building == 0 && c.go.activeInHierarchy) AwakeComponent(c);
        }

        /// <summary>Awakes every active object made since the last call (the end of a scene build).</summary>
        static void AwakeAll()
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components.ToArray()) AwakeComponent(c);
        }

        internal static List<(GameObject, bool)> ActiveSnapshot(GameObject g)
        {
            var l = new List<(GameObject, bool)>();
            void Walk(Transform t) { l.Add((t.gameObject, t.gameObject.activeInHierarchy)); foreach (var ch in t.children) Walk(ch); }
            Walk(g.transform);
            return l;
        }

        internal static void ActiveChanged(List<(GameObject, bool)> before)
        {
            foreach (var (g, was) in before)
            {
                if (g.destroyed) continue;
                bool now = g.activeInHierarchy;
                if (now == was || building > 0) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (now)
                    {
                        if (!awoken.Contains(c)) AwakeComponent(c);
                        else if (!(c is Behaviour b) || b.enabledField) Call(c, "OnEnable", null, false);
                    }
                    else
                    {
                        if (awoken.Contains(c) && (!(c is Behaviour b) || b.enabledField)) Call(c, "OnDisable", null, false);
                        if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
                    }
                }
            }
        }

        // ---------- destroy ----------
        internal static void Destroy(Object o, float t)
        {
            if (ReferenceEquals(o, null)) return;
            pendingDestroy.Add((o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var ch in g.transform.children.ToArray()) DestroyNow(ch.gameObject);
                bool active = g.activeInHierarchy;
                foreach (var c in g.components.ToArray()) DestroyComponent(c, active);
                g.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject. Unity refuses to
                // destroy a Transform and logs an error instead.
                if (c is Transform) { DestroyNow(c.go); return; }
                DestroyComponent(c, c.go.activeInHierarchy);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (awoken.Contains(c))
            {
                if (active && (!(c is Behaviour b) || b.enabledField)) Call(c, "OnDisable", null, false);
                Call(c, "OnDestroy", null, false);
            }
            if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); invokes.RemoveAll(i => i.owner == mb); }
            c.destroyed = true;
            awoken.Remove(c); started.Remove(c);
        }

        // ---------- instantiate ----------
        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.go;
            // Anything but a GameObject or Component comes back as the same instance. Unity's
            // Instantiate makes a copy, for example of a ScriptableObject.
            if (srcGo == null) return original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject copy;
            try
            {
                copy = CopyTree(srcGo, map);
                foreach (var kv in map.ToArray())
                    if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
                copy.name = srcGo.name + "(Clone)";
                copy.activeSelfField = srcGo.activeSelfField;
                if (parent != null) copy.transform.SetParent(parent, !pos.HasValue && false);
                if (pos.HasValue) { copy.transform.position = pos.Value; copy.transform.rotation = rot.Value; }
                else if (parent == null) { copy.transform.position = srcGo.transform.position; copy.transform.rotation = srcGo.transform.rotation; }
            }
            finally { building--; }
            if (building == 0)
                foreach (var t in copy.GetComponentsInChildren<Transform>(true))
                    if (t.gameObject.activeInHierarchy) foreach (var c in t.gameObject.components.ToArray()) AwakeComponent(c);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, src.components[0].GetType());
            g.tag = src.tag; g.layer = src.layer; g.activeSelfField = src.activeSelfField;
            map[src] = g;
            var st = src.transform; var t = g.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[st] = t;
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                map[c] = g.AddComponentInternal(c.GetType());
            }
            foreach (var ch in st.children.ToArray())
            {
                var cg = CopyTree(ch.gameObject, map);
                cg.transform.SetParent(t, false);
                cg.transform.localPosition = ch.localPosition; cg.transform.localRotation = ch.localRotation; cg.transform.localScale = ch.localScale;
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            // Every instance field is copied here, private and non-serialized ones too. Unity
            // copies only serialized fields and leaves the rest at their field initializers in the
            // clone.
            for (var t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, 0));
        }

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            // Past nesting depth 4, a value is shared with the original rather than copied.
            // Unity's serializer copies nested serialized data down to depth 10.
            if (v is Object || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || depth > 4) return v;
            if (v is Delegate d)
            {
                var list = d.GetInvocationList().Select(x => x.Target != null && map.TryGetValue(x.Target, out var nt) ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray();
                return Delegate.Combine(list);
            }
            var type = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var x in (IList)v) nl.Add(CloneValue(x, map, depth + 1));
                return nl;
            }
            if (type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false))
            {
                if (type.IsValueType && type.Namespace == "UnityEngine") return v;
                var copy = type.IsValueType ? v : Activator.CreateInstance(type, true);
                if (!type.IsValueType) map[v] = copy;
                foreach (var f in AllFields(type)) f.SetValue(copy, CloneValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            // Any other reference, such as a Dictionary or a class without [Serializable], is
            // shared between original and clone here. In Unity such a field is not copied and the
            // clone keeps its own initializer value.
            return v;
        }
        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
        }

        internal static void SwapToRect(GameObject g)
        {
            var old = (Transform)g.components[0];
            var rt = new RectTransform { go = g };
            rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
            var p = old.parent;
            foreach (var ch in old.children.ToArray()) { old.children.Remove(ch); ch.SetParent(null, false); ch.SetParent(rt, false); }
            if (p != null) { int i = p.children.IndexOf(old); p.children[i] = rt; typeof(Transform).GetField("parentField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(rt, p); }
            g.components[0] = rt;
        }

        // ---------- coroutines and Invoke ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            var co = new Coroutine(owner, routine, name);
            if (!owner.go.activeInHierarchy) { Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return co; }
            coroutines.Add(co);
            Step(co, true);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c)).ToArray()) { c.done = true; coroutines.Remove(c); }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingOn)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= co.waitUntil;
                case WaitForSecondsRealtime w: return Time.unscaledTime >= co.waitUntil;
                case Coroutine inner: return inner.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                // WaitForFixedUpdate lands here and resumes in the next frame's coroutine pass
                // after Update. Unity resumes it right after FixedUpdate.
                default: return true;
            }
        }

        static void Step(Coroutine co, bool first)
        {
            if (co.done) return;
            if (!first && !Ready(co)) return;
            co.waitingOn = null;
            try
            {
                while (true)
                {
                    var top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                        continue;
                    }
                    var y = top.Current;
                    if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                    co.waitingOn = y;
                    co.endOfFrame = y is WaitForEndOfFrame;
                    if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                    if (y is WaitForSecondsRealtime wr) co.waitUntil = Time.unscaledTime + wr.waitTime;
                    co.resumeFrame = Time.frameCount + 1;
                    return;
                }
            }
            catch (Exception ex) { Report(ex, co.owner.GetType().Name + " coroutine " + co.methodName); co.done = true; coroutines.Remove(co); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || !co.owner.go.activeInHierarchy) continue;
                if (co.endOfFrame != endOfFrame) continue;
                if (!endOfFrame && co.waitingOn == null && co.resumeFrame > Time.frameCount) continue;
                Step(co, false);
            }
        }

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at, rate; }
        internal static void AddInvoke(MonoBehaviour o, string m, float t, float rate) => invokes.Add(new InvokeEntry { owner = o, method = m, at = Time.time + t, rate = rate });
        internal static void CancelInvoke(MonoBehaviour o, string m) => invokes.RemoveAll(i => i.owner == o && (m == null || i.method == m));
        internal static bool IsInvoking(MonoBehaviour o, string m) => invokes.Any(i => i.owner == o && (m == null || i.method == m));
        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(x => x.at).ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i); else i.at += Mathf.Max(i.rate, 0.0001f);
                if (!i.owner.destroyed) Call(i.owner, i.method, null, false); // as in Unity, an Invoke runs on an inactive object too
            }
        }

        // ---------- triggers ----------
        /// <summary>A typed contact: the mover's collider enters (or leaves) the trigger collider, whatever the bounds
        /// say, until its leave; OnTriggerEnter/Exit go to both sides.</summary>
        public static void Trigger(Collider trigger, Collider other, bool enter)
        {
            if (enter) typed.Add((trigger, other)); else typed.Remove((trigger, other));
            if (enter != overlaps.Contains((trigger, other))) Touch(trigger, other, enter);
        }
        static void Touch(Collider trigger, Collider other, bool enter)
        {
            if (enter) overlaps.Add((trigger, other)); else overlaps.Remove((trigger, other));
            string msg = enter ? "OnTriggerEnter" : "OnTriggerExit";
            SendTo(trigger, msg, other);
            SendTo(other, msg, trigger);
        }
        static void SendTo(Collider target, string msg, Collider arg)
        {
            var gos = new List<GameObject> { target.go };
            var rb = target.attachedRigidbody;
            if (rb != null && rb.go != target.go) gos.Add(rb.go);
            foreach (var g in gos)
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour && !c.destroyed) Call(c, msg, arg, true); // as in Unity, disabled scripts get trigger messages too
        }
        static bool Touchable(Collider c) => !c.destroyed && !c.go.destroyed && c.enabled && c.go.activeInHierarchy;
        // the physics step, as in Unity: a collider that comes to overlap an enabled trigger gets the enter, and the exit
        // when the overlap ends (moved apart, switched off, destroyed). A pair needs a Rigidbody or CharacterController on
        // one side and not the same body on both; wheels take no part in trigger messages.
        static void Contacts()
        {
            typed.RemoveWhere(p => p.trigger.destroyed || p.other.destroyed);
            colliders.RemoveAll(c => c.destroyed || c.go.destroyed);
            var cs = colliders.Where(c => !(c is WheelCollider) && Touchable(c)).ToArray();
            int n = cs.Length;
            var lo = new Vector3[n]; var hi = new Vector3[n]; var body = new Rigidbody[n]; var moves = new bool[n];
            for (int i = 0; i < n; i++) { var b = cs[i].bounds; lo[i] = b.min; hi[i] = b.max; body[i] = cs[i].attachedRigidbody; moves[i] = body[i] is object || cs[i] is CharacterController; }
            var now = new HashSet<(Collider, Collider)>(typed.Where(p => Touchable(p.trigger) && Touchable(p.other)));
            for (int i = 0; i < n; i++)
                if (cs[i].isTrigger)
                    for (int j = 0; j < n; j++)
                        if (lo[i].x <= hi[j].x && lo[j].x <= hi[i].x && lo[i].z <= hi[j].z && lo[j].z <= hi[i].z && lo[i].y <= hi[j].y && lo[j].y <= hi[i].y
                            && i != j && (moves[i] || moves[j]) && (body[i] is null || !ReferenceEquals(body[i], body[j])) && !now.Contains((cs[j], cs[i])))
                            now.Add((cs[i], cs[j])); // two triggers make one pair
            foreach (var p in overlaps.Where(p => !now.Contains(p)).ToArray()) Touch(p.trigger, p.other, false);
            foreach (var p in now.Where(p => !overlaps.Contains(p)).ToArray()) Touch(p.Item1, p.Item2, true);
        }

        // ---------- scenes ----------
        internal static void RequestLoad(int index, AsyncOperation op) { pendingScene = index; pendingOp = op; }

        /// <summary>Loads a scene now: drops the old scene's objects, runs its builder, then Awake/OnEnable for all.</summary>
        public static void LoadScene(int index)
        {
            if (!scenes.ContainsKey(index)) throw new ArgumentException("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
            foreach (var g in objects.Where(g => !g.destroyed && g.transform.parent == null && !g.dontDestroy).ToArray()) DestroyNow(g);
            pendingDestroy.RemoveAll(p => p.obj.destroyed);
            overlaps.Clear(); typed.Clear();
            ActiveScene = index;
            Time.OnSceneLoaded();
            building++;
            try { scenes[index].build(); }
            finally { building--; }
            AwakeAll();
            Out.WriteLine("[scene " + index + " " + scenes[index].name + " loaded]");
        }

        // ---------- the frame ----------
        public static void Frame()
        {
            Time.BeginFrame(FrameTime);
            Input.BeginFrame();
            var all = objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.ToArray()).ToList();
            foreach (var c in all)
                if (Live(c) && awoken.Contains(c) && !started.Contains(c)) { started.Add(c); Call(c, "Start", null, false); }

            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (var c in Live()) if (started.Contains(c)) Call(c, "FixedUpdate", null, false);
                Contacts();
                foreach (var (tr, other) in overlaps.ToArray()) { SendTo(tr, "OnTriggerStay", other); SendTo(other, "OnTriggerStay", tr); }
                Time.inFixed = false;
            }
            RunInvokes();
            // Messages here go to every live component that has a matching method, including
            // built-in stub types such as the Animator with its private Update. Unity sends them
            // only to MonoBehaviour scripts.
            foreach (var c in Live()) if (started.Contains(c)) Call(c, "Update", null, false);
            RunCoroutines(false);
            foreach (var c in Live()) if (started.Contains(c)) Call(c, "LateUpdate", null, false);
            GUI.BeginFrame();
            foreach (var c in Live()) if (started.Contains(c)) Call(c, "OnGUI", null, false);
            Renderer.UpdateVisibility();
            RunCoroutines(true);
            foreach (var p in pendingDestroy.ToArray())
                if (p.at <= Time.time) { pendingDestroy.Remove(p); DestroyNow(p.obj); }
            if (pendingOp != null && pendingOp.progress < 0.9f) pendingOp.progress = Mathf.Min(0.9f, pendingOp.progress + 0.1f); // loads over frames, as in Unity
            else if (pendingScene >= 0 && (pendingOp == null || pendingOp.allowSceneActivation))
            {
                int s = pendingScene; var op = pendingOp; pendingScene = -1; pendingOp = null;
                LoadScene(s);
                if (op != null) op.Complete();
            }
        }

        static bool Live(Component c) => !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabledField);
        static IEnumerable<Component> Live()
        {
            foreach (var g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (var c in g.components.ToArray()) if (Live(c)) yield return c;
            }
        }

        /// <summary>Runs frames for that many seconds of real (unscaled) time.</summary>
        public static void Run(float seconds)
        {
            int n = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly string methodName;
        internal object waitingOn;
        internal bool endOfFrame, done;
        internal float waitUntil;
        internal int resumeFrame;
        internal Coroutine(MonoBehaviour owner, IEnumerator r, string name) { this.owner = owner; stack.Push(r); methodName = name; }
        internal bool Holds(IEnumerator e) => stack.Contains(e);
    }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float until = -1f;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting { get { if (until < 0f) until = Time.unscaledTime + waitTime; if (Time.unscaledTime < until) return true; until = -1f; return false; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> p) { this.p = p; } public override bool keepWaiting => !p(); }
    public sealed class WaitWhile : CustomYieldInstruction { readonly Func<bool> p; public WaitWhile(Func<bool> p) { this.p = p; } public override bool keepWaiting => p(); }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal AsyncOperation(bool done = false) { isDone = done; progress = done ? 1f : 0f; }
        internal void Complete() { isDone = true; progress = 1f; completed?.Invoke(this); }
    }
}
