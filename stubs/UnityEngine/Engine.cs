// Stand-in for the Unity player loop (a plain replacement, not Unity itself): scenes, waking,
// the frame loop, coroutines, Invoke, Destroy, triggers and the camera's image callback, plus the
// host-side calls (namespace UnityStub) with which the example and the tests play the player's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityStub
{
    /// <summary>
    /// Runs the game's frames without Unity. The host registers scene builders, calls Reset, then
    /// Run or Frame. Each frame calls Start, then FixedUpdate steps with trigger checks, then
    /// Update, tweens, coroutines, Invoke and OnRenderImage, and lastly pending destroys and any
    /// queued scene load. Objects wake through WakeTree and WakeComponent. Messages finds lifecycle
    /// methods by reflection, and Cloner copies trees for Instantiate.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<int, (string name, Action builder)> scenes = new Dictionary<int, (string, Action)>();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static readonly List<BoxCollider2D> colliders = new List<BoxCollider2D>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        static readonly RenderTexture source = new RenderTexture(), target = new RenderTexture();
        static int? pendingScene;
        static bool building, sceneLoaded;
        static double fixedClock;
        static int frame;
        internal static Scene activeScene;

        public static void Reset(string dataDir)
        {
            foreach (var go in roots.ToArray()) MarkDestroyed(go);
            roots.Clear(); live.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            scenes.Clear(); touching.Clear(); colliders.Clear(); cameras.Clear();
            EventSystem.all.Clear(); GraphicRaycaster.all.Clear();
            Resources.Reset();
            iTween.Reset();
            Input.Reset();
            pendingScene = null; fixedClock = 0; frame = 0; sceneLoaded = false;
            Time.now = 0; Time.timeScale = 1;
            activeScene = default;
            Application.persistentDataPath = System.IO.Path.GetFullPath(dataDir);
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(int buildIndex, string name, Action builder) { scenes[buildIndex] = (name, builder); }

        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name, false);
            go.isAsset = true;
            return go;
        }

        public static List<GameObject> Roots() => roots.Where(r => !r.destroyed).ToList();

        /// <summary>The camera image handed to OnRenderImage each frame, and the screen it is copied to.</summary>
        public static RenderTexture RenderSource => source;
        public static RenderTexture RenderTarget => target;

        public static GameObject FindPath(string path)
        {
            var parts = path.Split(new[] { '/' }, 2);
            foreach (var root in roots)
            {
                if (root.destroyed || root.name != parts[0]) continue;
                if (parts.Length == 1) return root;
                var t = root.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static void Run(float seconds)
        {
            // Every frame is exactly 0.02 s, so Run(1) gives 50 frames, while Unity frames vary in
            // length.
            int frames = (int)Math.Round(seconds * 50);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>One frame of 0.02 s real time.</summary>
        public static void Frame()
        {
            frame++;
            Time.now += Time.deltaTime;
            Input.BeginFrame();

            int n = live.Count;
            for (int i = 0; i < n; i++)
            {
                var b = live[i];
                if (b.started || !Runs(b)) continue;
                b.started = true;
                Messages.Call(b, "Start", null);
            }

            fixedClock += 0.02 * Time.timeScale;
            while (fixedClock >= 0.02 - 1e-9)
            {
                fixedClock -= 0.02;
                Time.inFixedStep = true;
                n = live.Count;
                for (int i = 0; i < n; i++)
                {
                    var b = live[i];
                    if (b.fixedUpdateCall != null && b.started && Runs(b)) Guard(b.fixedUpdateCall);
                }
                Time.inFixedStep = false;
                CheckTriggers();
            }

            // Only Update is called here; unlike Unity, this stub never calls LateUpdate.
            n = live.Count;
            for (int i = 0; i < n; i++)
            {
                var b = live[i];
                if (b.updateCall != null && b.started && Runs(b)) Guard(b.updateCall);
            }
            iTween.Tick(Time.deltaTime);
            ResumeCoroutines();
            RunInvokes();
            Render();
            EndOfFrame();
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Guard(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---------- objects ----------

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        internal static void Keep(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        static bool IsAsset(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return go.isAsset;
        }

        /// <summary>Nothing wakes while a scene is being built, before the first scene, or in a prefab.</summary>
        static bool CanWake(GameObject go) => sceneLoaded && !building && !go.destroyed && !IsAsset(go) && go.activeInHierarchy;

        /// <summary>Wakes what Instantiate made, if it may wake.</summary>
        internal static void WakeNew(GameObject go)
        {
            if (CanWake(go)) WakeTree(go, true);
        }

        internal static void WakeComponent(Component c)
        {
            if (!CanWake(c.gameObject)) return;
            c.awoken = true;
            c.EngineAwake();
            c.EngineEnable();
        }

        /// <summary>Awake then OnEnable, per component, parents first. With onlyNew, components that
        /// are already awake are left alone; else every component gets OnEnable (an activation).</summary>
        static void WakeTree(GameObject go, bool onlyNew)
        {
            if (go.destroyed || !go.activeSelf || IsAsset(go)) return;
            foreach (var c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (!c.awoken)
                {
                    c.awoken = true;
                    c.EngineAwake();
                    if (go.activeInHierarchy) c.EngineEnable();
                }
                else if (!onlyNew) c.EngineEnable();
            }
            foreach (var child in go.transform.children.ToArray()) WakeTree(child.gameObject, onlyNew);
        }

        internal static void Activate(GameObject go)
        {
            if (CanWake(go)) WakeTree(go, false);
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.activeSelf) return;
            foreach (var c in go.components.ToArray())
                if (c.awoken && !c.destroyed) c.EngineDisable();
            foreach (var child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void Register(MonoBehaviour b)
        {
            b.updateCall = Messages.Bind(b, "Update");
            b.fixedUpdateCall = Messages.Bind(b, "FixedUpdate");
            live.Add(b);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                // A destroyed component gets OnDestroy with no OnDisable before it, unlike Unity,
                // which calls OnDisable first on an enabled behaviour.
                if (c.awoken) Guard(c.EngineDestroy);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            // As with components, OnDestroy comes without OnDisable.
            CallOnDestroy(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
            MarkDestroyed(go);
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c.awoken && !c.destroyed) Guard(c.EngineDestroy);
            foreach (var child in go.transform.children.ToArray()) CallOnDestroy(child.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                LoadNow(index);
            }
            live.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            cameras.RemoveAll(c => c.destroyed);
        }

        // ---------- scenes ----------

        internal static void QueueLoad(int buildIndex) { pendingScene = buildIndex; }

        internal static void QueueLoad(string name)
        {
            foreach (var s in scenes)
                if (s.Value.name == name) { pendingScene = s.Key; return; }
            // An unknown scene name is only logged as an ordinary message, while Unity logs it as
            // an error.
            Debug.Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        static void LoadNow(int index)
        {
            if (!scenes.TryGetValue(index, out var scene))
            {
                Debug.Log("Scene with build index " + index + " couldn't be loaded");
                return;
            }
            foreach (var root in roots.ToArray())
                if (!root.kept) CallOnDestroy(root);
            foreach (var root in roots.ToArray())
                if (!root.kept) { roots.Remove(root); MarkDestroyed(root); }
            activeScene = new Scene(scene.name);
            sceneLoaded = true;
            building = true;
            try { scene.builder(); }
            catch (Exception e) { Debug.LogException(e); }
            building = false;
            foreach (var root in roots.ToArray()) WakeTree(root, true);
        }

        // ---------- coroutines and Invoke ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines)
                if (co.owner == owner && co.routine == routine) co.done = true;
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = frame;
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                co.done = true;
                return;
            }
            // Only WaitForSeconds delays. Any other yielded value, even a nested IEnumerator or
            // Coroutine, resumes next frame, whereas Unity waits for a nested coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        static void ResumeCoroutines()
        {
            int n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                var co = coroutines[i];
                // A coroutine of an inactive object only pauses and resumes once the object is
                // active again; Unity stops such coroutines when the object is deactivated.
                if (co.done || co.owner.destroyed || co.lastFrame == frame || !co.owner.gameObject.activeInHierarchy) continue;
                if (Time.now < co.resumeAt - 1e-6) continue;
                Step(co);
            }
        }

        internal static void QueueInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, Time.now + delay, frame));
        }

        static void RunInvokes()
        {
            if (invokes.Count == 0) return;
            var due = invokes.Where(i => !i.owner.destroyed && i.frame != frame && Time.now >= i.due - 1e-6).ToList();
            foreach (var i in due)
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Messages.Call(i.owner, i.method, null);
            }
        }

        // ---------- physics and rendering ----------

        static void CheckTriggers()
        {
            // Any two overlapping enabled BoxCollider2D exchange trigger messages, with no
            // isTrigger or Rigidbody2D check, and OnTriggerStay2D is never sent. Unity needs a
            // trigger collider and a Rigidbody2D, and it also sends OnTriggerStay2D.
            var active = colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
            for (int i = 0; i < active.Count; i++)
                for (int j = i + 1; j < active.Count; j++)
                {
                    var a = active[i];
                    var b = active[j];
                    var pair = touching.Contains((b, a)) ? (b, a) : (a, b);
                    bool now = a.Overlaps(b);
                    if (now && touching.Add(pair)) { Tell(a, "OnTriggerEnter2D", b); Tell(b, "OnTriggerEnter2D", a); }
                    else if (!now && touching.Remove(pair)) { Tell(a, "OnTriggerExit2D", b); Tell(b, "OnTriggerExit2D", a); }
                }
            touching.RemoveWhere(p => !active.Contains(p.Item1) || !active.Contains(p.Item2));
        }

        static void Tell(Collider2D self, string message, Collider2D other)
        {
            foreach (var c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && Runs(mb)) Messages.Call(mb, message, other);
        }

        static void Render()
        {
            foreach (var cam in cameras.ToArray())
            {
                if (cam.destroyed || !cam.enabled || !cam.gameObject.activeInHierarchy) continue;
                foreach (var c in cam.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb && Runs(mb) && Messages.Has(mb, "OnRenderImage"))
                        Messages.Call(mb, "OnRenderImage", source, target);
            }
        }
    }

    /// <summary>Finds methods by name at any access level, most derived class first, and calls them.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            cache[(type, name)] = found;
            return found;
        }

        internal static bool Has(MonoBehaviour b, string name) => Find(b.GetType(), name) != null;

        internal static Action Bind(MonoBehaviour b, string name)
        {
            var m = Find(b.GetType(), name);
            return m == null || m.GetParameters().Length > 0 ? null : (Action)Delegate.CreateDelegate(typeof(Action), b, m);
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var m = Find(b.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            var values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                object v = args != null && i < args.Length ? args[i] : null;
                if (v == null && i >= (args?.Length ?? 0) && ps[i].HasDefaultValue) v = ps[i].DefaultValue;
                else if (v is IConvertible && !ps[i].ParameterType.IsInstanceOfType(v) && typeof(IConvertible).IsAssignableFrom(ps[i].ParameterType))
                    v = Convert.ChangeType(v, ps[i].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                values[i] = v;
            }
            try { m.Invoke(b, values); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    /// <summary>Instantiate's copy: each component is copied as Unity serializes it (public or
    /// [SerializeField] fields of serializable types), then references into the copied tree are
    /// pointed at the copy.</summary>
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly List<MonoBehaviour> copied = new List<MonoBehaviour>();

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.name, false);
            copy.components.Clear();
            copy.transform = null;
            copy.active = src.active;
            map[src] = copy;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                var cc = c.CloneComponent();
                cc.destroyed = false;
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (var child in src.transform.children)
                if (!child.destroyed) copy.transform.AttachChild(CloneTree(child.gameObject, map).transform);
            return copy;
        }

        internal static MonoBehaviour CloneBehaviour(MonoBehaviour original)
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(original.GetType(), true);
            copy.enabled = original.enabled;
            foreach (var f in Fields(original.GetType()))
            {
                object v = f.GetValue(original);
                if (v is Array a) v = a.Clone();
                f.SetValue(copy, v);
            }
            copied.Add(copy);
            return copy;
        }

        internal static void Remap(Dictionary<Object, Object> map)
        {
            foreach (var b in copied)
                foreach (var f in Fields(b.GetType()))
                {
                    object v = f.GetValue(b);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(b, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) is Object e && map.TryGetValue(e, out var me)) a.SetValue(me, i);
                }
            copied.Clear();
        }

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            // Generic types such as List<T> and custom [Serializable] classes are not copied, so
            // those fields keep their constructor values in the clone; Unity serializes them.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || (t.IsValueType && !t.IsGenericType) || typeof(Object).IsAssignableFrom(t);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { UnityStub.Engine.QueueLoad(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { UnityStub.Engine.QueueLoad(sceneName); }
        public static Scene GetActiveScene() => UnityStub.Engine.activeScene;
    }
}
