// Part of the stand-in for the engine (see shared/ENGINE.md): the host side. It keeps every object, runs
// the life cycle and the frames, loads scenes, and offers the host's calls (assets, scenes, frames, input,
// pointer, messages, the screen, reset). Game code has no business here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Object> s_AssetObjects = new List<Object>();
        internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        private static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        private static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
        private static string s_PendingLoad;
        private static AsyncOperation s_PendingOp;
        internal static string s_LoadedLevelName = "";
        internal static double s_Time, s_UnscaledTime;

        /// <summary>The last exception thrown by game code that the engine caught and logged (as the engine does).</summary>
        public static Exception LastException { get; private set; }
        /// <summary>How many exceptions from game code were caught and logged since the last Reset.</summary>
        public static int ExceptionCount { get; private set; }

        // ---------------------------------------------------------------- host calls

        public static void RegisterAsset(string _path, Object _asset)
        {
            if (_asset is Object a && string.IsNullOrEmpty(a.name)) a.name = _path.Substring(_path.LastIndexOf('/') + 1);
            s_Assets[_path] = _asset;
        }

        public static void RegisterScene(string _name, Action _build)
        {
            s_Scenes.RemoveAll(s => s.Key == _name);
            s_Scenes.Add(new KeyValuePair<string, Action>(_name, _build));
        }

        public static void LoadScene(string _name)
        {
            if (SceneIndex(_name) < 0) { UnknownScene(_name); return; }
            s_PendingLoad = null; s_PendingOp = null;
            SwitchScene(_name);
        }

        public static void RunFrames(int _count)
        {
            for (int i = 0; i < _count; i++) RunFrame();
        }

        public static void SetKey(KeyCode _key, bool _down) { Input.Set(_key, _down); }

        public static GameObject Find(string _path)
        {
            if (string.IsNullOrEmpty(_path)) return null;
            string path = _path.Trim().TrimStart('/');
            if (!path.Contains("/"))
            {
                foreach (GameObject go in Hierarchy())
                    if (go.name == path && go.activeInHierarchy) return go;
                return null;
            }
            string[] parts = path.Split('/');
            IEnumerable<Transform> level = Roots().Select(g => g.transform);
            Transform found = null;
            foreach (string part in parts)
            {
                found = Pick(level, part);
                if (found == null) return null;
                level = found.m_Children;
            }
            return found.gameObject;
        }

        public static bool Click(string _path) { return Pointer(_path, "click") != null; }
        public static bool PointerDown(string _path) { return Pointer(_path, "down") != null; }
        public static bool PointerUp(string _path) { return Pointer(_path, "up") != null; }

        public static bool Send(string _path, string _message, string _otherPath) { return SendCore(_path, _message, _otherPath, out _) ; }

        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in Hierarchy())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                {
                    if (c.m_Destroyed || (c is Behaviour b && !b.enabled)) continue;
                    if (c is Text t) sb.Append("text ").Append(PathOf(go)).Append(": \"").Append(t.text.Replace("\r", "").Replace("\n", "\\n")).Append("\"\n");
                    else if (c is Button btn) sb.Append("button ").Append(PathOf(go)).Append(btn.interactable ? "" : " (not interactable)").Append('\n');
                    else if (c is Image img && img.fillAmount < 1f) sb.Append("image ").Append(PathOf(go)).Append(": fill ").Append(img.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
                }
            }
            return sb.Length == 0 ? "(nothing on screen)" : sb.ToString().TrimEnd('\n');
        }

        public static string Where(string _path)
        {
            GameObject go = Find(_path);
            if (go == null) return "no object " + _path;
            Vector3 p = go.transform.position;
            float heading = go.transform.eulerAngles.y;
            return string.Format(CultureInfo.InvariantCulture, "{0}: position ({1:0.00}, {2:0.00}, {3:0.00}) heading {4:0.0}", PathOf(go), p.x, p.y, p.z, heading);
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                GameObject[] roots = s_Objects.Where(g => !g.m_Destroyed && g.m_Transform.m_Parent == null).ToArray();
                Object[] assets = s_AssetObjects.Where(a => !a.m_Destroyed).ToArray();
                if (roots.Length == 0 && assets.Length == 0) break;
                foreach (GameObject go in roots) DestroyNow(go);
                foreach (Object a in assets) DestroyNow(a);
            }
            s_Objects.Clear();
            s_AssetObjects.Clear();
            s_Assets.Clear();
            s_Scenes.Clear();
            s_PendingDestroy.Clear();
            s_PendingLoad = null; s_PendingOp = null;
            s_LoadedLevelName = "";
            s_Time = 0; s_UnscaledTime = 0;
            Time.s_FrameCount = 0; Time.s_TimeScale = 1f;
            Input.Clear();
            PlayerPrefs.ClearCache();
            QualitySettings.s_Level = QualitySettings.DefaultLevel;
            AudioListener.ResetStatics();
            Gizmos.color = Color.white;
            Random.s_Random = new System.Random();
            LastException = null; ExceptionCount = 0;
        }

        public static void RunConsole(System.IO.TextReader _input, System.IO.TextWriter _output) { StandInConsole.Run(_input, _output); }

        // ---------------------------------------------------------------- bookkeeping

        internal static void TrackObject(GameObject go) { s_Objects.Add(go); }
        internal static void TrackAsset(Object o) { s_AssetObjects.Add(o); }

        internal static void Report(Exception e, Object context, string where)
        {
            LastException = e; ExceptionCount++;
            string ctx = context is null ? "" : " (" + context.GetType().Name + "." + where + ")";
            Console.Out.WriteLine(e.GetType().Name + ": " + e.Message + ctx);
            Console.Error.WriteLine(e.ToString());
        }

        internal static IEnumerable<GameObject> Roots()
        {
            return s_Objects.ToArray().Where(g => !g.m_Destroyed && g.m_Transform.m_Parent == null);
        }

        // Every object, root by root, depth first.
        internal static List<GameObject> Hierarchy()
        {
            List<GameObject> all = new List<GameObject>();
            void Walk(Transform t) { all.Add(t.m_GameObject); foreach (Transform c in t.m_Children) Walk(c); }
            foreach (GameObject r in Roots()) Walk(r.m_Transform);
            return all;
        }

        internal static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.m_Transform.m_Parent; t != null; t = t.m_Parent) path = t.m_GameObject.name + "/" + path;
            return path;
        }

        private static Transform Pick(IEnumerable<Transform> candidates, string name)
        {
            Transform any = null;
            foreach (Transform t in candidates)
            {
                if (t.m_Destroyed || t.m_GameObject.name != name) continue;
                if (t.m_GameObject.activeInHierarchy) return t;
                if (any == null) any = t;
            }
            return any;
        }

        // Components on active objects assignable to the type (GameObjects too when asked), in hierarchy order.
        internal static List<Object> FindActive(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Hierarchy())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found;
        }

        // ---------------------------------------------------------------- life cycle

        // Awake then OnEnable for a component whose object is active in the hierarchy.
        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
            if (!b.m_Awake) { b.m_Awake = true; Messages.Call(b, "Awake"); }
            if (b.m_Enabled && !b.m_Live && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
            {
                b.m_Live = true;
                Messages.Call(b, "OnEnable");
            }
        }

        private static void Sleep(Component c)
        {
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (c is Behaviour b && b.m_Live) { b.m_Live = false; Messages.Call(b, "OnDisable"); }
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now) WakeTree(go);
            else if (wasActive && !now) SleepTree(go);
        }

        private static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) Wake(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) WakeTree(child.m_GameObject);
        }

        // The object just became inactive: everything under it that was active goes to sleep.
        private static void SleepTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) Sleep(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) SleepTree(child.m_GameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_Destroyed || b.m_GameObject == null || !b.m_GameObject.activeInHierarchy || !b.m_Awake) return;
            if (b.m_Enabled && !b.m_Live) { b.m_Live = true; Messages.Call(b, "OnEnable"); }
            else if (!b.m_Enabled && b.m_Live) { b.m_Live = false; Messages.Call(b, "OnDisable"); }
        }

        private static List<Behaviour> LiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is Behaviour b && b.m_Live && !b.m_Destroyed) list.Add(b);
            }
            return list;
        }

        private static void StartIfNeeded(Behaviour b)
        {
            if (b.m_Started || !b.m_Live || b.m_Destroyed) return;
            b.m_Started = true;
            object result = Messages.Call(b, "Start");
            if (result is IEnumerator routine && b is MonoBehaviour mb && mb.m_GameObject.activeInHierarchy) mb.StartCoroutine(routine);
        }

        private static void CallAll(string message)
        {
            foreach (Behaviour b in LiveBehaviours())
            {
                if (!b.m_Live || b.m_Destroyed || !Messages.Has(b, message)) continue;
                StartIfNeeded(b);
                if (b.m_Live && !b.m_Destroyed) Messages.Call(b, message);
            }
        }

        // ---------------------------------------------------------------- the frame

        internal static void RunFrame()
        {
            Time.s_FrameCount++;
            s_Time += Time.deltaTime;
            // Unscaled time grows by a fixed 0.02 seconds each frame, while Unity measures the
            // real time that has passed.
            s_UnscaledTime += 0.02;

            for (int pass = 0; pass < 100; pass++)
            {
                List<Behaviour> toStart = LiveBehaviours().Where(b => !b.m_Started).ToList();
                if (toStart.Count == 0) break;
                foreach (Behaviour b in toStart) StartIfNeeded(b);
            }

            if (Time.timeScale > 0f)
            {
                // FixedUpdate runs exactly once in each frame whose time scale is above zero,
                // while Unity runs it once for each fixed step the elapsed time holds, which may
                // be none or several.
                CallAll("FixedUpdate");
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (go.m_Destroyed || !go.activeInHierarchy) continue;
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is Rigidbody rb && !rb.m_Destroyed) go.m_Transform.position += rb.velocity * Time.fixedDeltaTime;
                }
            }

            CallAll("Update");

            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed || mb.m_Coroutines.Count == 0) continue;
                    foreach (Coroutine co in mb.m_Coroutines.ToArray())
                        if (co.Ready && !mb.m_Destroyed && go.activeInHierarchy) co.Step();
                }
            }

            CallAll("LateUpdate");

            ProcessDestroys();

            if (s_PendingLoad != null && (s_PendingOp == null || s_PendingOp.allowSceneActivation))
            {
                string name = s_PendingLoad;
                AsyncOperation op = s_PendingOp;
                s_PendingLoad = null; s_PendingOp = null;
                SwitchScene(name);
                if (op != null) op.m_Done = true;
            }
        }

        // ---------------------------------------------------------------- destruction

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, s_Time + Math.Max(0f, delay)));
        }

        private static void ProcessDestroys()
        {
            List<Object> due = new List<Object>();
            s_PendingDestroy.RemoveAll(kv =>
            {
                if (kv.Value > s_Time + 1e-6) return false;
                due.Add(kv.Key);
                return true;
            });
            foreach (Object o in due) DestroyNow(o);
        }

        // OnDisable then OnDestroy; a GameObject takes its children with it.
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                void Walk(GameObject g) { tree.Add(g); foreach (Transform c in g.m_Transform.m_Children) Walk(c.m_GameObject); }
                Walk(go);
                foreach (GameObject g in tree) foreach (Component c in g.m_Components.ToArray()) Sleep(c);
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is Behaviour b && b.m_Awake && !b.m_Destroyed) Messages.Call(b, "OnDestroy");
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                    g.m_Destroyed = true;
                }
                s_Objects.RemoveAll(g => g.m_Destroyed);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead."); return; }
                Sleep(comp);
                if (comp is Behaviour b && b.m_Awake) Messages.Call(b, "OnDestroy");
                comp.m_GameObject?.m_Components.Remove(comp);
                comp.m_Destroyed = true;
            }
            else
            {
                if (obj is ScriptableObject so)
                {
                    if (so.m_Enabled) { so.m_Enabled = false; Messages.Call(so, "OnDisable"); }
                    Messages.Call(so, "OnDestroy");
                }
                obj.m_Destroyed = true;
                s_AssetObjects.Remove(obj);
            }
        }

        // ---------------------------------------------------------------- scenes

        internal static bool HasScene(string name) { return SceneIndex(name) >= 0; }
        private static int SceneIndex(string name) { return s_Scenes.FindIndex(s => s.Key == name); }
        internal static string SceneName(int index) { return index >= 0 && index < s_Scenes.Count ? s_Scenes[index].Key : "#" + index; }

        private static void UnknownScene(string name)
        {
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        // Asks for a switch at the end of the frame; false (and an error in the log) for an unknown scene.
        internal static bool RequestLoad(string name, AsyncOperation op)
        {
            if (SceneIndex(name) < 0) { UnknownScene(name); return false; }
            s_PendingLoad = name;
            s_PendingOp = op;
            return true;
        }

        private static void SwitchScene(string name)
        {
            foreach (GameObject root in Roots().ToArray())
                if (!root.m_DontDestroy) DestroyNow(root);
            s_LoadedLevelName = name;
            s_Scenes[SceneIndex(name)].Value?.Invoke();
        }

        // ---------------------------------------------------------------- pointer and messages

        // The handlers called, or null when the object is not found.
        internal static int? Pointer(string path, string kind)
        {
            GameObject go = Find(path);
            if (go == null) return null;
            int count = 0;
            PointerEventData data = new PointerEventData();
            // Only handlers on the object itself are called, while Unity's event system, finding
            // none there, passes the event up to the nearest parent that has one.
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !go.activeInHierarchy || (c is Behaviour b && !b.enabled)) continue;
                try
                {
                    if (kind == "click" && c is IPointerClickHandler ch) { count++; ch.OnPointerClick(data); }
                    else if (kind == "down" && c is IPointerDownHandler dh) { count++; dh.OnPointerDown(data); }
                    else if (kind == "up" && c is IPointerUpHandler uh) { count++; uh.OnPointerUp(data); }
                }
                catch (Exception e) { Report(e, c, "OnPointer" + kind); }
            }
            return count;
        }

        internal static bool SendCore(string path, string message, string otherPath, out string why)
        {
            why = null;
            GameObject go = Find(path);
            if (go == null) { why = "no object " + path; return false; }
            GameObject other = string.IsNullOrEmpty(otherPath) ? null : Find(otherPath);
            if (!string.IsNullOrEmpty(otherPath) && other == null) { why = "no object " + otherPath; return false; }
            object arg;
            switch (message)
            {
                case "OnTriggerEnter":
                case "OnTriggerStay":
                case "OnTriggerExit":
                    if (other == null) { why = message + " needs the other object"; return false; }
                    Collider col = other.GetComponent<Collider>();
                    if (col == null) { why = otherPath + " has no Collider"; return false; }
                    arg = col;
                    break;
                case "OnCollisionEnter":
                    if (other == null) { why = message + " needs the other object"; return false; }
                    arg = new Collision(other);
                    break;
                case "OnParticleCollision":
                    if (other == null) { why = message + " needs the other object"; return false; }
                    arg = other;
                    break;
                default:
                    why = "unknown message " + message;
                    return false;
            }
            if (!go.activeInHierarchy) { why = path + " is not active"; return false; }
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) Messages.Call(c, message, arg);
            return true;
        }
    }
}
