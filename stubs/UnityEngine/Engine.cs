// Stand-in for the Unity engine (the frame loop, coroutines, cloning; driven by the host through Engine) - not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine stand-in (not Unity API).</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        public class GuiItem
        {
            public string Kind;
            public Rect Rect;
            public Matrix4x4 Matrix;
            public GUISkin Skin;
            public string Text;
        }

        /// <summary>Starts at the screen centre.</summary>
        public static Vector3 MousePixels = new Vector3(384f, 512f, 0f);
        public static bool MouseDown;
        public static string TypedText;
        public static List<GuiItem> Drawn = new List<GuiItem>();
        public static bool QuitRequested;
        public static List<string> OpenedUrls = new List<string>();
        /// <summary>Exceptions thrown by game callbacks (Update, OnGUI, coroutines...): logged and counted, the run goes on.</summary>
        public static List<string> Errors = new List<string>();

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        /// <summary>The project's script execution order: a script with a lower number updates first (default 0), else in creation order.</summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();
        internal static readonly List<Camera> Cameras = new List<Camera>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();

        internal static double time, unscaledTime;
        internal static float timeScale = 1f;
        internal static int frameCount;
        internal static bool inFrame;

        // input of the current frame
        static GameObject tapTarget;
        static Vector3? tapAt;
        static KeyCode? pendingKey;
        internal static KeyCode? keyThisFrame;
        internal static bool mouseHeld, mousePressed;
        internal static Vector3 mousePos;

        /// <summary>Marks a host-built object as a prefab asset: it never updates, is not found and not hit; Instantiate makes live clones.</summary>
        public static GameObject MakePrefab(GameObject go) { go.isPrefab = true; return go; }

        public static void Tap(GameObject go) => tapTarget = go;
        public static void TapAt(Vector3 pixels) => tapAt = pixels;
        public static void PressKey(KeyCode k) => pendingKey = k;

        public static Vector3 WorldToScreen(Vector3 world)
        {
            Camera c = Camera.main;
            return c == null ? world : c.WorldToScreenPoint(world);
        }
        public static Vector3 GuiToScreen(float x, float y) => new Vector3(x, Screen.height - y, 0f);

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            try
            {
                ApplyInput();
                MouseEvents();
                StartPending();
                // Update is the only per-frame message here: FixedUpdate and LateUpdate are never
                // called, unlike Unity.
                foreach (MonoBehaviour mb in Behaviours.OrderBy(b => ExecutionOrder.GetValueOrDefault(b.GetType())).ToArray())
                    if (mb.started && Runs(mb)) Call(mb, "Update");
                RunCoroutines();
                RunGui();
            }
            finally { inFrame = false; }
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            frameCount++;
            time += (double)(FrameTime * timeScale);
            unscaledTime += FrameTime;
        }

        static bool Runs(MonoBehaviour mb) => !mb.IsDead && mb.enabled && mb.gameObject.activeInHierarchy;

        static void ApplyInput()
        {
            bool wasHeld = mouseHeld;
            bool tapped = tapTarget != null || tapAt.HasValue;
            if (tapTarget != null) mousePos = WorldToScreen(tapTarget.transform.position);
            else if (tapAt.HasValue) mousePos = tapAt.Value;
            else mousePos = MousePixels;
            mouseHeld = tapped || MouseDown;
            mousePressed = tapped || (mouseHeld && !wasHeld);
            keyThisFrame = pendingKey;
            pendingKey = null;
        }

        static void MouseEvents()
        {
            GameObject target;
            if (tapTarget != null)
            {
                Collider c = tapTarget.IsDead ? null : tapTarget.GetComponent<Collider>();
                target = c != null && c.enabled ? tapTarget : null;
            }
            else target = HitTest(mousePos);
            tapTarget = null;
            tapAt = null;
            if (mousePressed && target != null) Send(target, "OnMouseDown");
            // OnMouseOver goes out only while the button is held, and no OnMouseUp, OnMouseDrag or
            // OnMouseEnter is sent. Unity sends OnMouseOver every frame the pointer is over the
            // collider, pressed or not.
            if (mouseHeld && target != null && !target.IsDead) Send(target, "OnMouseOver");
        }

        /// <summary>The live object with an enabled collider whose world xy box holds the point; smallest z wins.</summary>
        public static GameObject HitTest(Vector3 pixels)
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            Vector3 w = cam.ScreenToWorldPoint(pixels);
            GameObject best = null;
            float bestZ = float.MaxValue;
            foreach (GameObject g in Objects.ToArray())
            {
                if (g.IsDead || !g.activeInHierarchy) continue;
                foreach (Collider c in g.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    Bounds b = c.bounds;
                    if (w.x >= b.min.x && w.x <= b.max.x && w.y >= b.min.y && w.y <= b.max.y && b.center.z < bestZ)
                    { best = g; bestZ = b.center.z; }
                }
            }
            return best;
        }

        static void Send(GameObject g, string method)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && !mb.IsDead) Call(mb, method);
        }

        static void StartPending()
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                if (mb.started || !Runs(mb)) continue;
                mb.started = true;
                MethodInfo m = FindMethod(mb.GetType(), "Start");
                if (m == null) continue;
                try
                {
                    object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
                    if (r is IEnumerator e) StartCoroutine(mb, e);
                }
                catch (Exception e) { Report(mb, "Start", e); }
            }
        }

        static void RunGui()
        {
            Drawn = new List<GuiItem>();
            // OnGUI runs once a frame with a single event, KeyDown if a key was pressed, else
            // Repaint. Unity calls OnGUI several times a frame, once per event, Layout and Repaint
            // included.
            Event.current = keyThisFrame.HasValue
                ? new Event { type = EventType.KeyDown, keyCode = keyThisFrame.Value }
                : new Event { type = EventType.Repaint };
            try
            {
                foreach (MonoBehaviour mb in Behaviours.ToArray())
                {
                    if (!mb.started || !Runs(mb) || FindMethod(mb.GetType(), "OnGUI") == null) continue;
                    GUI.ResetForCall();
                    Call(mb, "OnGUI");
                }
            }
            finally { Event.current = null; }
        }

        // ---------- reflection calls ----------
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(k => k.Name == name && k.GetParameters().Length <= 1).OrderBy(k => k.GetParameters().Length).FirstOrDefault();
            methods[(t, name)] = m;
            return m;
        }

        /// <summary>Calls a method by name (private too); exceptions are logged into Errors, not thrown.</summary>
        internal static void Call(MonoBehaviour mb, string name) => CallMethod(mb, name, null);
        internal static void CallMethod(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (Exception e) { Report(mb, name, e); }
        }

        internal static void Report(Object where, string what, Exception e)
        {
            string msg = (where is Component c && !ReferenceEquals(c.gameObject, null) ? c.gameObject.name + "." : "") + what + ": "
                + e.GetType().Name + ": " + e.Message;
            string at = e.StackTrace?.Split('\n')[0].Trim();
            Errors.Add(msg + " " + at);
            Console.Error.WriteLine("EXCEPTION " + msg + " " + at);
        }

        // ---------- components ----------
        internal static Component AddComponent(GameObject go, Type type, bool awake)
        {
            if (!typeof(Component).IsAssignableFrom(type)) throw new ArgumentException(type + " is not a Component");
            if (type == typeof(Transform) && go.components.Count > 0) return go.transform;
            if (awake)
                foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0, true);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb) Behaviours.Add(mb);
            if (c is Camera cam) Cameras.Add(cam);
            return c;
        }

        // ---------- destroy ----------
        internal static void QueueDestroy(Object o)
        {
            if (inFrame) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }
            else DestroyNow(o);
        }

        /// <summary>
        /// Sets the destroyed flags and unlinks the object without sending OnDisable or OnDestroy,
        /// unlike Unity, which sends OnDestroy to destroyed scripts.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform ch in g.transform.children.ToArray()) DestroyNow(ch.gameObject);
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb) Behaviours.RemoveAll(x => ReferenceEquals(x, mb));
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.parent?.children.RemoveAll(x => ReferenceEquals(x, g.transform));
                g.destroyed = true;
                Objects.RemoveAll(x => ReferenceEquals(x, g));
                Cameras.RemoveAll(c => ReferenceEquals(c.go, g));
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) Behaviours.RemoveAll(x => ReferenceEquals(x, mb));
                c.destroyed = true;
                c.go.components.RemoveAll(x => ReferenceEquals(x, c));
                Cameras.RemoveAll(x => ReferenceEquals(x, c));
            }
            else o.destroyed = true;
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.wait = null;
            while (!co.stopped)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(co.owner, "coroutine", e); co.stopped = true; break; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; break; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.waitFrame = inFrame ? frameCount : frameCount - 1;
                co.waitStart = time;
                break;
            }
            if (co.stopped) co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            if (frameCount <= co.waitFrame) return false;
            switch (co.wait)
            {
                case WaitForSeconds w: return time >= co.waitStart + w.seconds - 1e-6;
                case Coroutine other: return other.done;
                // Blocks until the download ends and then resumes, unlike Unity, where frames keep
                // running while a WWW loads.
                case WWW www: www.WaitDone(); return true;
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                // A coroutine ends here when its owner is destroyed, but deactivating its
                // GameObject does not halt it, unlike Unity, which stops a behaviour's coroutines
                // when its object is deactivated.
                if (co.stopped || co.owner.IsDead) { co.done = true; continue; }
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal double waitStart;
        internal bool stopped, done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
