// Stand-in for the Unity engine (UnityEngine): the scene, the object life cycle, messages, Invoke, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        // Every GameObject not yet destroyed, in creation order (prefab parts too: check GameObject.inScene).
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static bool loading;      // between Host.BeginScene and Host.EndScene: no Awake yet
        internal static int frame;
        internal static double time;
        static double fixedTime;

        class Invocation { public MonoBehaviour target; public string method; public double due; }
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        class PendingDestroy { public Object target; public double due; }
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();

        internal static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            loading = false;
            frame = 0;
            time = 0;
            fixedTime = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.deltaTime = 0.02f;
            Application.quitRequested = false;
            Input.Clear();
            Physics2D.Clear();
            DG.Tweening.DOTween.Clear();
        }

        // ---- life cycle

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        // Awake (once) and OnEnable of one component of an object that is active in the running scene.
        internal static void Awaken(Component c)
        {
            if (c.destroyed || !c.go.activeInHierarchy) return;
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
                if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.go.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable", null); }
            }
            else if (c is ParticleSystem ps) ps.Play();
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive || loading || !go.inScene) return;
            if (now) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Awaken(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null); }
                }
                else if (c is ParticleSystem ps) ps.Stop();
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb is null || mb.go is null || !mb.awoken || loading || !mb.go.inScene || !mb.go.activeInHierarchy) return;
            if (mb.enabled && !mb.onEnabled) { mb.onEnabled = true; Call(mb, "OnEnable", null); }
            else if (!mb.enabled && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null); }
        }

        internal static void EndScene()
        {
            loading = false;
            foreach (var go in objects.ToArray())
                if (go.inScene && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray()) Awaken(c);
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy && mb.go.inScene;
        }

        // Start once, before a component's first Update (also for what Start itself creates).
        static void RunStarts()
        {
            bool any = true;
            for (int round = 0; any && round < 100; round++)
            {
                any = false;
                foreach (var mb in behaviours.ToArray())
                    if (!mb.started && mb.awoken && Runs(mb)) { mb.started = true; any = true; Call(mb, "Start", null); }
            }
        }

        static void CallAll(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Runs(mb)) Call(mb, message, null);
        }

        // ---- messages (found by name, private too; cached per type)

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methodCache.TryGetValue(type, out var byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
            if (byName.TryGetValue(name, out var found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            return byName[name] = list.ToArray();
        }

        // Calls the message on one behaviour; false if it has no such method.
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo chosen = null;
            var ms = Methods(mb.GetType(), name);
            if (ms.Length == 0) return false;
            if (value != null)
                foreach (var m in ms)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) { chosen = m; break; }
                }
            if (chosen == null)
                foreach (var m in ms)
                    if (m.GetParameters().Length == 0) { chosen = m; break; }
            if (chosen == null && value == null)
                foreach (var m in ms)
                    if (!m.GetParameters()[0].ParameterType.IsValueType) { chosen = m; break; }
            if (chosen == null) return false;
            try
            {
                object result = chosen.Invoke(mb, chosen.GetParameters().Length == 0 ? null : new object[] { value });
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        // Like Unity's player: an exception in a script is logged and the frame goes on.
        internal static void Report(Exception e)
        {
            var lines = new List<string>();
            foreach (var line in e.ToString().Split('\n'))
                if (!line.Contains(" System.Reflection.")) lines.Add(line.TrimEnd('\r'));
            Console.Out.WriteLine("[exception] " + string.Join("\n", lines));
        }

        /// <summary>
        /// A name that no behaviour has is ignored silently in this stub, where Unity's SendMessage
        /// by default logs a no-receiver error.
        /// </summary>
        internal static void Send(GameObject go, string name, object value)
        {
            if (go.destroyed || !go.inScene || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled) Call(mb, name, value);
        }

        // ---- Invoke

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
        {
            if (mb.destroyed) return;
            invokes.Add(new Invocation { target = mb, method = method, due = time + delay });
        }

        static void RunInvokes()
        {
            var due = invokes.FindAll(i => i.due <= time + 1e-5);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (var i in due)
            {
                if (!invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (i.target.destroyed) continue;
                bool found = false;
                foreach (var m in Methods(i.target.GetType(), i.method))
                    if (m.GetParameters().Length == 0)
                    {
                        found = true;
                        try { m.Invoke(i.target, null); }
                        catch (TargetInvocationException e) { Report(e.InnerException); }
                        break;
                    }
                if (!found) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the body to its next yield and records what it waits for.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e) { Report(e); more = false; }
                if (!more) { Finish(co); return; }
                object y = co.routine.Current;
                if (y is IEnumerator nested) y = StartCoroutine(co.owner, nested);
                co.wait = y;
                co.frame = frame;
                if (y is WaitForSeconds w) co.due = time + w.seconds;
                if (y is Coroutine inner && inner.done) continue;
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            foreach (var waiting in coroutines.ToArray())
                if (ReferenceEquals(waiting.wait, co)) Advance(waiting);
        }

        static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, mb))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
        }

        static void Resume(Predicate<Coroutine> ready)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && ready(co)) Advance(co);
        }

        static bool ReadyAfterUpdate(Coroutine co)
        {
            if (co.frame >= frame) return false;
            if (co.wait is WaitForSeconds) return time >= co.due - 1e-5;
            // Any other yielded value resumes after the next Update, so a yield of
            // WaitForEndOfFrame or WaitForFixedUpdate, if given, resumes here too, where Unity
            // resumes them at the end of the frame and after FixedUpdate.
            return !(co.wait is Coroutine);
        }

        // ---- destroying

        internal static void DestroyLater(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            destroys.Add(new PendingDestroy { target = obj, due = t > 0f ? time + t : double.MinValue });
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = destroys.FindAll(d => d.due <= time + 1e-5);
                if (due.Count == 0) return;
                foreach (var d in due) destroys.Remove(d);
                foreach (var d in due) DestroyNow(d.target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (!loading && go.inScene && go.activeInHierarchy) Deactivate(go);
                var all = new List<GameObject>();
                Gather(go, all);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", null);
                go.transform.Link(null);
                foreach (var g in all)
                {
                    foreach (var c in g.components) Forget(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null); }
                    if (mb.awoken) Call(mb, "OnDestroy", null);
                }
                c.go.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Gather(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var child in go.transform.children) Gather(child.gameObject, all);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                invokes.RemoveAll(i => ReferenceEquals(i.target, mb));
                StopCoroutines(mb);
            }
        }

        // ---- the frame

        internal static void Step()
        {
            frame++;
            Input.BeginFrame();
            // Each frame advances game time by a fixed 0.02 seconds times timeScale, so deltaTime
            // and Time.time follow the frame count here, unlike Unity, where deltaTime is the
            // measured length of the frame.
            float dt = 0.02f * Time.timeScale;
            time += dt;
            Time.deltaTime = dt;
            RunStarts();

            fixedTime += dt;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Time.deltaTime = dt;
            }

            Input.SendMouseEvents();
            RunStarts();
            CallAll("Update");
            DG.Tweening.DOTween.Tick(dt);
            RunInvokes();
            Resume(ReadyAfterUpdate);
            CallAll("LateUpdate");
            RunDestroys();
            Input.EndFrame();
        }

        // ---- finding

        // Active scene objects (not prefabs), roots in creation order, each followed by its children.
        internal static IEnumerable<GameObject> HierarchyOrder()
        {
            foreach (var go in objects.ToArray())
                if (go.transform.parent is null && go.inScene && go.activeSelf)
                    foreach (var g in Below(go)) yield return g;
        }

        static IEnumerable<GameObject> Below(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    foreach (var g in Below(child.gameObject)) yield return g;
        }

        // By name, or a "Parent/Child/..." path suffix; first in hierarchy order.
        internal static GameObject FindPath(string path)
        {
            // A leading "/" gives an empty first part that no name matches, so "/Name" finds
            // nothing here, while Unity's GameObject.Find takes it as a path from a root.
            var parts = path.Split('/');
            foreach (var go in HierarchyOrder())
            {
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && !(t is null) && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }
    }
}
