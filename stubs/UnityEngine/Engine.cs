// Stand-in for Unity (not Unity): the host's part that is not Unity's API. It runs frames, holds
// the scene's objects, delivers input and keeps what the device and the network would see.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        internal static int frame;
        internal static float time;
        internal static string sceneToLoad;
        internal static bool mouseDown, mouseUp;
        internal static readonly HashSet<string> keys = new HashSet<string>();
        static GameObject pressed;

        /// <summary>Every form the game posted: its url and fields. Nothing is sent.</summary>
        public static readonly List<(string url, Dictionary<string, string> fields)> Requests = new List<(string, Dictionary<string, string>)>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static WebCamDevice[] Cameras = { new WebCamDevice("Rear", false) };
        public static bool SupportsGyroscope = true;
        public static Vector3 Acceleration;

        /// <summary>Forgets every object, saved key and setting; keepPlayerPrefs plays a restart.</summary>
        public static void Reset(bool keepPlayerPrefs = false)
        {
            foreach (var g in all) g.destroyed = true;
            all.Clear(); coroutines.Clear(); doomed.Clear(); keys.Clear();
            if (!keepPlayerPrefs) { PlayerPrefs.prefs.Clear(); resources.Clear(); }
            Requests.Clear(); OpenedUrls.Clear();
            Cameras = new[] { new WebCamDevice("Rear", false) };
            SupportsGyroscope = true;
            Acceleration = Vector3.zero;
            Input.gyro = new Gyroscope();
            Input.mousePosition = Vector3.zero;
            mouseDown = mouseUp = false;
            pressed = null;
            sceneToLoad = null;
            SceneManager.active = default;
            SceneManager.sceneLoaded = null;
            Time.deltaTime = 0;
            time = 0;
        }

        /// <summary>A new object kept out of the scene, for Resources or a prefab field.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            var g = new GameObject(name);
            g.prefab = true;
            foreach (var t in components) g.AddComponent(t);
            return g;
        }

        public static void Register(string path, Object asset)
        {
            if (asset is GameObject g) g.prefab = true;
            resources[path] = asset;
        }

        public static void PressMouse(Vector2 screen) { Input.mousePosition = screen; mouseDown = true; }
        public static void ReleaseMouse(Vector2 screen) { Input.mousePosition = screen; mouseUp = true; }
        public static void MoveMouse(Vector2 screen) => Input.mousePosition = screen;
        public static void PressKey(string key) => keys.Add(key);

        /// <summary>Loads a scene at once, as the first scene of the game.</summary>
        public static void Load(string scene) { SceneManager.LoadScene(scene); EndOfFrame(); }

        public static void Frames(int count, float dt = 0.02f) { for (int i = 0; i < count; i++) Frame(dt); }

        /// <summary>
        /// Only Start, Update, OnMouseDown and OnMouseUp are sent per frame. Unlike Unity there is
        /// no FixedUpdate, LateUpdate or OnDestroy, and deltaTime is the dt passed in, 0.02 by
        /// default, not measured time.
        /// </summary>
        public static void Frame(float dt = 0.02f)
        {
            frame++;
            time += dt;
            Time.deltaTime = dt;
            if (mouseDown && (pressed = Hit()) != null) pressed.SendMessage("OnMouseDown");
            if (mouseUp && pressed != null) { pressed.SendMessage("OnMouseUp"); pressed = null; }
            var live = Behaviours().ToList();
            foreach (var b in live.Where(b => !b.started && Live(b))) { b.started = true; Call(b, "Start", null); }
            foreach (var b in live.Where(b => Live(b))) Call(b, "Update", null);
            foreach (var co in coroutines.ToList())
            {
                if (co.frame >= frame || !coroutines.Contains(co)) continue;
                if ((co.waited += dt) >= co.wait && !Step(co)) coroutines.Remove(co);
            }
            foreach (var c in Scene().SelectMany(g => g.components).ToList())
                if (!c.destroyed && c.gameObject.activeInHierarchy) c.Tick(dt);
            mouseDown = mouseUp = false;
            keys.Clear();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var d in doomed.Where(d => d.due <= time + 1e-4f).ToList())
            {
                doomed.Remove(d);
                // Only GameObjects are removed: a destroyed component stays attached and keeps
                // running here, whereas Unity removes it at the end of the frame.
                if (d.obj is GameObject g) Remove(g);
            }
            if (sceneToLoad == null) return;
            foreach (var g in Scene().Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(g);
            SceneManager.active = new Scene { name = sceneToLoad };
            sceneToLoad = null;
            SceneManager.sceneLoaded?.Invoke(SceneManager.active, LoadSceneMode.Single);
        }

        static GameObject Hit()
        {
            var cam = Camera.main;
            return cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit) ? hit.collider.gameObject : null;
        }

        internal static IEnumerable<GameObject> Scene() => all.Where(g => g.inScene).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Live);

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        internal static void Wake(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy) return;
            foreach (var t in g.transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy).ToList())
                foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(MonoBehaviour target, string method, object arg)
        {
            var key = (target.GetType(), method);
            if (!messages.TryGetValue(key, out var m))
                messages[key] = m = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            if (m == null || target.destroyed) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        internal static bool Step(Coroutine co)
        {
            co.frame = frame;
            co.waited = 0;
            if (!co.routine.MoveNext()) return false;
            // Anything yielded other than WaitForSeconds, a nested IEnumerator or Coroutine
            // included, resumes on the next frame; Unity waits for a nested coroutine to finish.
            co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        internal static void StopCoroutinesUnder(GameObject g)
        {
            var under = g.transform.SelfAndDescendants().Select(t => t.gameObject).ToHashSet();
            coroutines.RemoveAll(c => under.Contains(c.owner.gameObject));
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add((obj, time + t));
        }

        static void Remove(GameObject g)
        {
            StopCoroutinesUnder(g);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var t in g.transform.SelfAndDescendants().ToList())
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
                all.Remove(t.gameObject);
            }
        }

        /// <summary>Copies the hierarchy with its components' field values, named "X(Clone)".</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = Copy(original, parent);
            copy.name = original.name + "(Clone)";
            Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            var rect = source.transform is RectTransform;
            var g = rect ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            g.tag = source.tag;
            g.activeSelf_ = source.activeSelf_;
            g.transform.SetParent(parent, false);
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            if (rect)
            {
                RectTransform from = (RectTransform)source.transform, to = (RectTransform)g.transform;
                to.anchorMin = from.anchorMin; to.anchorMax = from.anchorMax;
                to.offsetMin = from.offsetMin; to.offsetMax = from.offsetMax;
            }
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var clone = (Component)c.Copy();
                clone.gameObject = g;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                g.components.Add(clone);
            }
            foreach (var child in source.transform.children.ToList()) Copy(child.gameObject, g.transform);
            return g;
        }
    }
}
