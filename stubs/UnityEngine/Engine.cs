// Stand-in for the Unity engine, not Unity's code: the player loop that runs the game's scripts here.
// The host program registers the scene builder, loads a scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static string[] sceneNames = { };
        public static Action<int> sceneBuilder;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<(Object target, float time)> doomed = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int pendingLevel = -1;
        internal static bool loading;
        internal static float time;

        /// <summary>Every object of the loaded scenes, active or not, depth first.</summary>
        public static IEnumerable<GameObject> All() => roots.ToList().SelectMany(root => root.Tree());

        /// <summary>An object outside the scene, as a prefab asset is: it runs no script until instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            roots.Remove(prefab);
            return prefab;
        }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void Press(KeyCode key) => Input.down.Add(key);

        /// <summary>
        /// This stub sends only Start, FixedUpdate and Update, with FixedUpdate exactly once a
        /// frame at a fixed step. Unity may run FixedUpdate zero or several times a frame, and it
        /// also sends messages such as OnEnable and LateUpdate, which nothing here calls.
        /// </summary>
        public static void Frame()
        {
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts)
                if (Runs(script) && !script.started) { script.started = true; Send(script, "Start"); }
            foreach (MonoBehaviour script in scripts) if (Runs(script)) Send(script, "FixedUpdate");
            foreach (MonoBehaviour script in scripts) if (Runs(script)) Send(script, "Update");
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (Ready(routine.wait) && !Step(routine)) routines.Remove(routine);
            }
            time += Time.deltaTime;
            foreach (var due in doomed.Where(d => d.time <= time).ToList()) { doomed.Remove(due); DestroyNow(due.target); }
            Input.down.Clear();
            if (pendingLevel >= 0) Load();
        }

        static void Load()
        {
            int index = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject root in roots.Where(r => !r.kept).ToList()) DestroyNow(root);
            Application.loadedLevel = index;
            loading = true;
            sceneBuilder(index);
            loading = false;
            foreach (MonoBehaviour script in Scripts()) if (script) script.Awaken();
        }

        static List<MonoBehaviour> Scripts() =>
            All().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour script) => script && script.enabled && script.gameObject.activeInHierarchy;

        internal static bool InScene(GameObject gameObject) => !loading && roots.Contains(gameObject.root);

        /// <summary>Calls a Unity message, public or private, if the script has it; an exception is logged.</summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; }

        /// <summary>Runs the coroutine to its first yield now, and on from there after each frame's Update.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
        }

        static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            routine.wait = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : routine.body.Current;
            return true;
        }

        static bool Ready(object wait) => wait switch { float until => time >= until, WWW www => www.isDone, _ => true };

        internal static void Destroy(Object target, float delay) => doomed.Add((target, time + delay));

        /// <summary>
        /// No OnDestroy or OnDisable message is sent to the destroyed scripts, unlike Unity, which
        /// calls OnDestroy on each.
        /// </summary>
        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            target.destroyed = true;
            if (target is Component component) component.gameObject.components.Remove(component);
            if (target is GameObject gameObject)
            {
                foreach (GameObject part in gameObject.Tree().ToList())
                {
                    part.destroyed = true;
                    part.components.ForEach(c => c.destroyed = true);
                }
                roots.Remove(gameObject);
                gameObject.transform.parent?.children.Remove(gameObject.transform);
            }
        }
    }
}
