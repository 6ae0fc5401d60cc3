// Stand-in for the engine's player loop. The host (a test or the example) builds each scene's
// objects and calls Frame to run one frame; Clear removes every object so a test starts clean.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's player loop runs on its own. Here time, input, messages and scene loads move only
    /// when the host calls Frame.
    /// </summary>
    public static class Host
    {
        // The game's fixed step: the skier records every second step, the ghost plays one point
        // per 0.05 s.
        const double _fixedStep = 0.025;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> _toDestroy = new List<Object>();
        static readonly List<(MonoBehaviour owner, string method, double due)> _invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Routine> _routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static double _fixedTime;
        static int _frame;
        internal static string pendingLevel;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double due;
            public int frame;
            public WWW www;
        }

        // Runs one frame of deltaTime seconds: Start, FixedUpdate, Update, due Invokes and coroutine
        // steps, OnGUI, then the end of the frame (destroyed objects, the level to load).
        public static void Frame(float deltaTime)
        {
            _frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.realtimeSinceStartup += deltaTime;
            Time.gameTime += Time.deltaTime;
            RunStarts();
            float frameDelta = Time.deltaTime;
            // Catch-up has no ceiling here, unlike Unity's maximum allowed timestep: a single 1 s
            // frame runs forty FixedUpdates of 0.025 s.
            while (Time.gameTime - _fixedTime >= _fixedStep - 1e-5)
            {
                _fixedTime += _fixedStep;
                Time.deltaTime = (float)_fixedStep;
                Send("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            Send("Update");
            foreach (var i in _invokes.ToArray())
            {
                if (i.due > Time.gameTime + 1e-5) continue;
                _invokes.Remove(i);
                if (i.owner != null) Call(i.owner, i.method);
            }
            foreach (Routine r in _routines.ToArray())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) { _routines.Remove(r); continue; }
                if (r.frame < _frame && r.due <= Time.gameTime + 1e-5 && (r.www == null || r.www.isDone)) Step(r);
            }
            Send("OnGUI");
            foreach (Object o in _toDestroy.ToArray()) DestroyNow(o);
            _toDestroy.Clear();
            Input.keysPressed.Clear();
            if (pendingLevel != null) LoadLevel();
        }

        public static void Clear()
        {
            objects.Clear();
            _toDestroy.Clear();
            _invokes.Clear();
            _routines.Clear();
            pendingLevel = null;
            _fixedTime = Time.gameTime = 0;
            Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Input.touches = new Touch[0];
            Input.keysHeld.Clear();
            Application.loadedLevelName = "";
        }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
            foreach (Transform child in go.transform.children) Register(child.gameObject);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in Tree(go).Where(g => g.activeInHierarchy).ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (!c.awoken) Wake(c);
                    else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in Tree(go).Where(g => g.active).ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
                }
            }
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
        }

        static bool Running(Component c)
        {
            return !c.destroyed && c.awoken && c is MonoBehaviour b && b.enabled && c.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            Component[] waiting;
            while ((waiting = objects.ToArray().SelectMany(g => g.components).Where(c => Running(c) && !c.started).ToArray()).Length > 0)
            {
                foreach (Component c in waiting)
                {
                    if (c.started || !Running(c)) continue;
                    c.started = true;
                    Call(c, "Start");
                }
            }
        }

        static void Send(string method)
        {
            foreach (Component c in objects.ToArray().SelectMany(g => g.components).ToArray())
            {
                if (Running(c) && c.started) Call(c, method);
            }
        }

        // Calls a message by name, private ones too, as the engine does; an exception is logged and
        // the frame goes on.
        internal static object Call(Component c, string method, object value = null)
        {
            MethodInfo m = Method(c.GetType(), method);
            if (m == null || c.destroyed) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            return _methods[(type, name)] = found;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            _invokes.Add((owner, method, Time.gameTime + time));
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            _routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext()) { _routines.Remove(r); return; }
            r.frame = _frame;
            // Any other yielded value, a nested Coroutine included, resumes the routine next
            // frame. Unity instead waits for a nested coroutine to end.
            r.due = r.steps.Current is WaitForSeconds w ? Time.gameTime + w.seconds : 0;
            r.www = r.steps.Current as WWW;
        }

        internal static void DestroyLater(Object obj)
        {
            if (obj != null) _toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                go.transform.SetParentRaw(null);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Only OnDestroy is sent here. Unity sends OnDisable first to an enabled behaviour
                // on an active object.
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // Destroys every object not kept by DontDestroyOnLoad, then tells the kept ones.
        static void LoadLevel()
        {
            string level = pendingLevel;
            pendingLevel = null;
            // No scene content is loaded here: the old scene's unkept roots are destroyed and the
            // name changes, and the new level's objects are left for the host to build.
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) DestroyNow(go);
            Application.loadedLevelName = level;
            if (!Application.levels.Contains(level)) Application.levels.Add(level);
            Application.loadedLevel = Application.levels.IndexOf(level);
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy) go.SendMessage("OnLevelWasLoaded", Application.loadedLevel);
            }
        }
    }
}
