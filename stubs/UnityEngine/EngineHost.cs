// Stand-in for the Unity engine's player loop: lifecycle messages, coroutines, deferred destroy,
// Instantiate, scene loading and the frame step. The console host in example/ drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int suspended, prefabDepth;
        static string pendingScene;

        public static string LoadedLevelName { get; private set; }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        internal static void Register(GameObject go)
        {
            if (prefabDepth > 0) { go.isPrefab = true; return; }
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        /// <summary>Objects made inside build are prefabs: kept across scenes, never updated, only cloned.</summary>
        public static GameObject BuildPrefab(Func<GameObject> build)
        {
            prefabDepth++;
            suspended++;
            try { return build(); }
            finally { prefabDepth--; suspended--; }
        }

        static bool Live(Component c) { return !c.destroyed && !c.go.isPrefab && !c.go.destroyed; }

        internal static void ComponentAdded(Component c)
        {
            if (suspended > 0 || !Live(c) || !c.go.activeInHierarchy) return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabledField && b.go.activeInHierarchy && !b.destroyed) Call(b, "OnEnable", null);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (suspended > 0 || go.isPrefab || go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            foreach (var c in Subtree(go).SelectMany(o => o.components).ToList())
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                if (now) Wake(b);
                else if (b.awoken && b.enabledField)
                {
                    Call(b, "OnDisable", null);
                    if (b is MonoBehaviour mb) StopCoroutines(mb, x => true);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (suspended > 0 || !Live(b) || !b.go.activeInHierarchy) return;
            if (b.enabledField) Wake(b);
            else if (b.awoken) Call(b, "OnDisable", null);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var d in Subtree(child.gameObject)) yield return d;
        }

        // ---------------------------------------------------------------- messages

        static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methodCache.TryGetValue(key, out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToList();
                found = ms.FirstOrDefault(m => m.GetParameters().Length == argc)
                        ?? (argc > 0 ? ms.FirstOrDefault(m => m.GetParameters().Length == 0) : null);
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a method by name, non-public included; an exception is logged and the loop goes on.</summary>
        public static object Call(object target, string name, object[] args)
        {
            var m = Find(target.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return null;
            var pass = m.GetParameters().Length == 0 ? null : args;
            try { return m.Invoke(target, pass); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        /// <summary>A message: a method that returns an IEnumerator runs as a coroutine, as in Unity.</summary>
        static void Message(Component c, string name, object[] args)
        {
            if (Call(c, name, args) is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, null);
        }

        internal static void Send(GameObject go, string name, object[] args)
        {
            foreach (var c in go.components.ToList())
                if (!c.destroyed) Message(c, name, args);
        }

        /// <summary>Sends a message to every active behaviour in the scene, as Unity does for application events.</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (var b in ActiveBehaviours()) Message(b, name, args.Length == 0 ? null : args);
        }

        static List<Behaviour> ActiveBehaviours()
        {
            return LiveObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<Behaviour>().Where(b => !b.destroyed && b.enabledField && b.awoken).ToList();
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner && !c.done && which(c)).ToList())
            {
                c.stopped = true;
                coroutines.Remove(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case null: return c.resumeFrame <= Time.frameCount;
                case WaitForSeconds w: return Time.time >= c.resumeTime;
                case Coroutine child: return child.done;
                // Unlike in Unity, this blocks the whole step for up to 15 seconds, not only the
                // waiting coroutine.
                case WWW www: www.Wait(); return www.isDone;
                default: return c.resumeFrame <= Time.frameCount;
            }
        }

        static void Advance(Coroutine c)
        {
            while (true)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (c.stopped) return;
                if (!more)
                {
                    c.done = true;
                    coroutines.Remove(c);
                    foreach (var parent in coroutines.Where(p => p.wait == c && !p.stopped).ToList()) Advance(parent);
                    return;
                }
                c.wait = c.routine.Current;
                c.resumeFrame = Time.frameCount + 1;
                if (c.wait is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
                if (c.wait is Coroutine child && child.done) continue;
                return;
            }
        }

        static void StepCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.stopped || !coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.stopped = true; coroutines.Remove(c); continue; }
                if (Ready(c)) Advance(c);
            }
        }

        // ---------------------------------------------------------------- destroy and clone

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.destroyed && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var o in Subtree(go).Reverse().ToList())
                {
                    foreach (var c in o.components.ToList()) DestroyComponent(c);
                    o.destroyed = true;
                }
                var p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.awoken && !c.go.isPrefab)
            {
                if (b.enabledField && c.go.activeInHierarchy) Call(b, "OnDisable", null);
                if (b is MonoBehaviour mb) StopCoroutines(mb, x => true);
                Call(b, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        internal static Object Instantiate(Object original)
        {
            var source = original is Component oc ? oc.go : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            suspended++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) Serializer.CopyFields(from, pair.Value, map);
            }
            finally { suspended--; }
            clone.name = source.name + "(Clone)";
            if (clone.activeInHierarchy)
                foreach (var c in Subtree(clone).Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList()) Wake(c);
            return original is Component ? (Object)map[original] : clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeField = source.activeField;
            map[source] = go;
            map[source.transform] = go.transform;
            var t = go.transform;
            if (parent != null) { t.parent = parent; }
            t.localPosition = parent == null ? source.transform.position : source.transform.localPosition;
            t.localScale = source.transform.localScale;
            t.localRotation = source.transform.localRotation;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        // ---------------------------------------------------------------- scenes and frames

        public static void LoadLevel(string name) { pendingScene = name; }

        /// <summary>Destroys every object of the current scene, as at a scene change or the program's end.</summary>
        public static void Unload()
        {
            pendingScene = null;
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
        }

        /// <summary>Destroys the current scene and builds the named one at once.</summary>
        public static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out var builder)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            Unload();
            Time.timeSinceLevelLoad = 0;
            LoadedLevelName = name;
            suspended++;
            try { builder(); }
            finally { suspended--; }
            foreach (var c in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList())
                if (!c.destroyed) Wake(c);
        }

        /// <summary>One frame of the player loop at a fixed step.</summary>
        public static void Step(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            Time.timeSinceLevelLoad += dt;

            // Unlike Unity's loop, a step has no FixedUpdate or LateUpdate. Start runs first, then
            // Update, then coroutines, then bodies and clips on the frame's own step (Unity runs
            // physics on its fixed step), and destroys and a pending scene load come last.
            foreach (var b in ActiveBehaviours().Where(b => !b.started))
            {
                if (b.destroyed || !b.enabledField || !b.go.activeInHierarchy) continue;
                b.started = true;
                Message(b, "Start", null);
            }
            foreach (var b in ActiveBehaviours().Where(b => b.started))
                if (!b.destroyed && b.enabledField && b.go.activeInHierarchy) Call(b, "Update", null);
            StepCoroutines();
            Rigidbody2D.StepAll(dt);
            ClipPlayer.StepAll(dt);
            // Touches are fed by the host and last only one step.
            Input.touches.Clear();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            Application.WritePendingScreenshot();
            if (pendingScene != null) LoadNow(pendingScene);
        }

        /// <summary>Every live component of a type in the current scene, active or not.</summary>
        public static List<T> All<T>() where T : class
        {
            return LiveObjects().SelectMany(o => o.components).OfType<T>().ToList();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal int resumeFrame;
        internal float resumeTime;
        internal bool done, stopped;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
