// Stand-in for the engine's player loop, and the one driver the host's part uses in its place:
// it runs frames (Awake, Start, Update, coroutines, Invoke, end-of-frame Destroy), keeps time,
// and sets the input that Input and ControlFreak2's CF2Input read for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class PendingInvoke { public MonoBehaviour target; public string method; public double at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool tapped;
        internal static double time, realtime;
        internal static int frameCount;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Input for the next frame: a key pressed, a key released, a tap of mouse button 0.</summary>
        public static void KeyDown(KeyCode key) { keysDown.Add(key); }
        public static void KeyUp(KeyCode key) { keysUp.Add(key); }
        public static void Tap() { tapped = true; }
        /// <summary>An axis keeps its value until it is set again.</summary>
        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        /// <summary>Runs frames of dt real seconds each for the given span.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            int frames = (int)Math.Round(seconds / dt);
            for (int i = 0; i < frames; i++) Frame(dt);
        }

        /// <summary>
        /// Each frame runs only Start, Update, coroutines, Invoke and queued destruction; Unity's
        /// loop also calls FixedUpdate, LateUpdate, OnEnable and physics messages such as
        /// OnTriggerEnter.
        /// </summary>
        public static void Frame(float dt = 0.02f)
        {
            frameCount++;
            realtime += dt;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;

            foreach (Behaviour b in Live())
            {
                if (b.awoken && !b.started && b.enabled && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in Live())
                if (b.started && b.enabled && Alive(b)) Call(b, "Update");
            foreach (MonoBehaviour mb in Live().OfType<MonoBehaviour>())
            {
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    bool due = co.realtime ? realtime + 1e-6 >= co.resumeAt : time + 1e-6 >= co.resumeAt;
                    if (due && co.stack.Count > 0 && mb.coroutines.Contains(co) && Alive(mb)) Step(mb, co);
                }
            }
            foreach (PendingInvoke inv in invokes.Where(i => time + 1e-6 >= i.at).ToArray())
            {
                invokes.Remove(inv);
                if (inv.target != null) Call(inv.target, inv.method);
            }
            foreach (Object o in pendingDestroy.ToArray())
            {
                if (o is GameObject g) DestroyNow(g);
                else DestroyComponent((Component)o);
            }
            pendingDestroy.Clear();
            keysDown.Clear();
            keysUp.Clear();
            tapped = false;
        }

        /// <summary>Destroys every object and sets the engine and the stand-ins back to a first run.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) DestroyNow(g);
            pendingDestroy.Clear();
            invokes.Clear();
            keysDown.Clear();
            keysUp.Clear();
            axes.Clear();
            tapped = false;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            AudioListener.volume = 1;
            QualitySettings.SetQualityLevel(0);
            SystemInfo.ResetToMachine();
            SceneManager.Reset();
            ControlFreak2.CFCursor.visible = true;
            ControlFreak2.CFCursor.lockState = CursorLockMode.None;
            admob.Admob.Reset();
            Heyzap.HZInterstitialAd.available = false;
            Heyzap.HZIncentivizedAd.available = false;
            Heyzap.HZIncentivizedAd.listener = null;
            Vungle.available = false;
            Advertisements.Advertisement.ready = false;
            Advertisements.Advertisement.result = null;
        }

        static IEnumerable<Behaviour> Live()
        {
            return objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.ToArray()).OfType<Behaviour>();
        }

        static bool Alive(Component c) { return !c.destroyed && !c.gameObject.destroyed && c.gameObject.activeInHierarchy; }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        static void Call(Component target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return;
            try { m.Invoke(target, null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static void Wake(Component c)
        {
            if (c is Behaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void WakeTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) Wake(c);
            foreach (Transform child in g.transform.Children.ToArray())
                if (child.gameObject.activeSelf) WakeTree(child.gameObject);
        }

        // Deactivating an object stops the coroutines of its scripts and of its children's.
        internal static void StopTree(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>()) mb.coroutines.Clear();
            foreach (Transform child in g.transform.Children) StopTree(child.gameObject);
        }

        internal static void Step(MonoBehaviour owner, Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more = top.MoveNext();
                if (!owner.coroutines.Contains(co)) return;
                if (!more) { co.stack.Pop(); continue; }
                object yielded = top.Current;
                if (yielded is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.realtime = !(yielded is WaitForSeconds);
                // Any other yield, such as a started Coroutine or WaitForEndOfFrame, resumes on
                // the next frame here, while Unity waits for that coroutine to end or for the end
                // of the frame.
                if (yielded is WaitForSeconds w) co.resumeAt = time + w.seconds;
                else if (yielded is WaitForSecondsRealtime r) co.resumeAt = realtime + r.seconds;
                else co.resumeAt = realtime + 1e-5; // null and others: the next frame
                return;
            }
            owner.coroutines.Remove(co);
        }

        // Fills unset serialized fields the way the engine's deserializer leaves them: empty
        // arrays and strings, and UnityEvents ready to invoke.
        internal static void FillSerializedDefaults(Component c)
        {
            // Only arrays, strings and UnityEvents are filled here; Unity's deserializer also
            // gives serialized List fields an empty list and serializable class fields a new
            // instance.
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                    if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (typeof(UnityEvent).IsAssignableFrom(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
        }

        internal static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.Children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in g.components.ToArray()) DestroyComponent(c);
            g.transform.parent = null;
            g.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>
        /// No OnDestroy is called here, unlike Unity, which calls it on destroyed scripts that had
        /// awoken.
        /// </summary>
        static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) mb.coroutines.Clear();
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }
    }
}
