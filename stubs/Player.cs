// Stand-in for the Unity player (the host's part): registered scenes, the player loop of 1/30 s
// frames, taps on buttons, the screen as text, pause and resume, and the prefabs of a scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> pendingAwake;
        static string pendingScene;

        // Every exception thrown by the game's code while the player ran it.
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Register(string scene, Action build) { scenes[scene] = build; }

        // Builds the scene at once: what the first scene of a build gets.
        public static void Load(string scene) { Build(scene); }

        internal static void RequestLoad(string scene) { pendingScene = scene; }

        // Takes the object out of the scene as a prefab: it never runs, and Instantiate copies it.
        public static GameObject Prefab(GameObject go, string resourcePath = null)
        {
            go.prefab = true;
            roots.Remove(go);
            if (resourcePath != null) Resources.Register(resourcePath, go);
            return go;
        }

        // Destroys everything, kept objects too: a new start of the player.
        public static void Reset()
        {
            foreach (var root in roots.ToList()) DestroyNow(root);
            roots.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            Errors.Clear();
            Resources.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Screen.width = 1080;
            Screen.height = 1920;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            // Each frame adds exactly 1/30 s to Time.time and sets deltaTime to the same value,
            // unlike Unity, where both follow the measured frame time. Run(5) therefore plays 150
            // frames.
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Time.frameCount++;
            foreach (var b in behaviours.ToList())
            {
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // Only Start, Update and coroutines run each frame. LateUpdate, FixedUpdate, OnEnable
            // and OnDisable, which Unity calls, are never called here.
            foreach (var b in behaviours.ToList())
            {
                if (Live(b) && b.started) Call(b, "Update");
            }
            foreach (var b in behaviours.ToList())
            {
                foreach (var r in b.coroutines.ToList())
                {
                    if (b.destroyed || !b.gameObject.activeInHierarchy) b.coroutines.Remove(r);
                    else if (Time.frameCount >= r.resumeFrame && Time.time >= r.resumeAt - 0.0001f) Step(b, r);
                }
            }
            EndOfFrame();
        }

        public static void Pause(bool paused)
        {
            foreach (var b in behaviours.ToList())
            {
                if (Live(b)) Call(b, "OnApplicationPause", paused);
            }
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // Taps the Button at the path; returns why it was refused, or null.
        public static string Tap(string path)
        {
            var matches = Matches(path).ToList();
            var go = matches.FirstOrDefault(m => m.activeInHierarchy) ?? matches.FirstOrDefault();
            if (go == null) return "tap: nothing at " + path;
            if (!go.activeInHierarchy) return "tap: " + path + " is inactive";
            var button = go.GetComponent<Button>();
            if (button == null) return "tap: " + path + " is no button";
            if (!button.interactable) return "tap: " + path + " is not interactable";
            var image = go.GetComponent<Image>();
            if (image != null && !image.raycastTarget) return "tap: " + path + " takes no taps";
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Report(e);
            }
            return null;
        }

        // Each active Text as PATH: text, each active Button as PATH [button], then the looping
        // clips that play.
        public static string Show()
        {
            var sb = new StringBuilder();
            var sources = new List<AudioSource>();
            foreach (var root in roots.ToList()) Dump(root.transform, root.name, sb, sources);
            foreach (var s in sources)
            {
                if (s.loop && s.isPlaying && s.clip != null) sb.AppendLine("playing: " + s.clip.name);
            }
            return sb.ToString();
        }

        static void Dump(Transform t, string path, StringBuilder sb, List<AudioSource> sources)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.components)
            {
                if (c is Text text && text.enabled) sb.AppendLine(path + ": " + (text.text ?? "").Replace("\n", "\\n"));
                if (c is Button button) sb.AppendLine(path + (button.interactable ? " [button]" : " [button off]"));
                if (c is AudioSource source) sources.Add(source);
            }
            foreach (var child in t.children.ToList()) Dump(child, path + "/" + child.gameObject.name, sb, sources);
        }

        internal static IEnumerable<GameObject> Matches(string path)
        {
            var parts = path.Split('/');
            foreach (var root in roots.ToList())
            {
                if (root.name != parts[0]) continue;
                foreach (var m in Descend(root.transform, parts, 1)) yield return m;
            }
        }

        static IEnumerable<GameObject> Descend(Transform t, string[] parts, int index)
        {
            if (index == parts.Length)
            {
                yield return t.gameObject;
                yield break;
            }
            foreach (var child in t.children.ToList())
            {
                if (child.gameObject.name != parts[index] || child.destroyed) continue;
                foreach (var m in Descend(child, parts, index + 1)) yield return m;
            }
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void Awaken(List<MonoBehaviour> list)
        {
            if (pendingAwake != null)
            {
                pendingAwake.AddRange(list);
                return;
            }
            foreach (var b in list)
            {
                // Awake runs even when the object is inactive, while Unity holds it back until the
                // object first becomes active in the hierarchy.
                if (b.awoken || b.destroyed || b.transform.root.gameObject.prefab) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        static void Build(string scene)
        {
            pendingAwake = new List<MonoBehaviour>();
            try
            {
                if (scenes.TryGetValue(scene, out var build)) build();
            }
            catch (Exception e)
            {
                Report(e);
            }
            var list = pendingAwake;
            pendingAwake = null;
            Awaken(list);
            Console.WriteLine("scene: " + scene);
        }

        internal static void Step(MonoBehaviour b, Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                b.coroutines.Remove(r);
                return;
            }
            r.resumeFrame = Time.frameCount + 1;
            // Anything other than WaitForSeconds, WaitForEndOfFrame included, resumes in the next
            // frame. Unity resumes WaitForEndOfFrame at the end of the current frame.
            r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                foreach (var root in roots.ToList())
                {
                    if (!root.keep) DestroyNow(root);
                }
                Build(scene);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (o is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.awoken) Call(b, "OnDestroy");
                b.coroutines.Clear();
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("error: " + e);
        }
    }
}
