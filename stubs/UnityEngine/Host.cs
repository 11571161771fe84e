// The host side of the stand-in engine (Unity's player loop, which scripts never see): the scene
// table and scene loading, the lifecycle messages, the frame loop, end-of-frame destroys, actions
// scheduled for later frames, and Reset, which starts a fresh engine as a new start of the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        public static TextWriter Out = Console.Out;
        public static string PrefsPath;
        public static bool QuitRequested;
        public static int FrameCount;
        public static List<string> Sounds = new List<string>();
        public static List<string> GuiLabels = new List<string>();

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<(string name, Action build)> _scenes = new List<(string, Action)>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly List<(int frame, Action action)> _later = new List<(int, Action)>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<Component> _building;
        private static string _pendingScene;
        private static RenderTexture _source, _destination;

        internal static string sceneName = "";
        internal static int sceneIndex;

        // Live scene objects (including DontDestroyOnLoad ones), in creation order.
        public static IEnumerable<GameObject> SceneObjects => SceneList();

        internal static List<GameObject> SceneList() => _objects.FindAll(go => !go.destroyed && !go.IsAsset);

        public static void Reset()
        {
            foreach (GameObject go in _objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            _objects.Clear();
            _scenes.Clear();
            _destroyQueue.Clear();
            _later.Clear();
            _building = null;
            _pendingScene = null;
            _source = _destination = null;
            sceneName = "";
            sceneIndex = 0;
            FrameCount = 0;
            QuitRequested = false;
            Sounds.Clear();
            GuiLabels.Clear();
            MonoBehaviour.ResetAll();
            Physics2D.ResetContacts();
            Input.ResetAll();
            Time.ResetAll();
            // Reset always starts at a fixed 1080 by 1920 full screen, whereas Unity takes its
            // starting resolution from the device and player settings.
            Screen.SetResolution(1080, 1920, true);
            AudioListener.pause = false;
            Application.targetFrameRate = -1;
            EventSystem.current = null;
            PlayerPrefs.ResetCache();
            ResetScriptStatics();
        }

        // Unity's domain reload: the static fields of every script class go back to their defaults.
        private static void ResetScriptStatics()
        {
            // Only static fields of MonoBehaviour subclasses are cleared, and only in assemblies
            // that reference this one, whereas Unity's reload resets every class.
            IEnumerable<Type> scripts = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Host).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.ContainsGenericParameters);
            foreach (Type script in scripts)
            {
                for (Type t = script; t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Readonly statics keep their current value, so a static readonly list
                        // keeps its contents across Reset; Unity's reload would build it again.
                        if (!f.IsLiteral && !f.IsInitOnly)
                        {
                            // A field gets its type's default, not its initializer: static int
                            // lives = 3 becomes 0 here, where Unity's reload gives 3 again.
                            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                        }
                    }
                }
            }
        }

        public static void AddScene(string name, Action build) => _scenes.Add((name, build));

        // Unloads every object not kept by DontDestroyOnLoad, builds the scene, then sends Awake and
        // OnEnable in the order the components were added, and OnLevelWasLoaded to the survivors.
        public static void LoadScene(string name)
        {
            int index = _scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                throw new ArgumentException("No scene named " + name);
            }
            List<GameObject> survivors = new List<GameObject>();
            foreach (GameObject go in SceneList())
            {
                if (go.transform.parentField == null)
                {
                    if (go.dontDestroyOnLoad)
                    {
                        survivors.Add(go);
                    }
                    else
                    {
                        DestroyNow(go);
                    }
                }
            }
            _objects.RemoveAll(go => go.destroyed);
            sceneName = name;
            sceneIndex = index;
            List<Component> added = _building = new List<Component>();
            try
            {
                _scenes[index].build();
            }
            finally
            {
                _building = null;
            }
            foreach (Component c in added)
            {
                RefreshComponent(c);
            }
            foreach (GameObject root in survivors)
            {
                foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>())
                {
                    if (b.enabledCalled)
                    {
                        Send(b, "OnLevelWasLoaded", index);
                    }
                }
            }
            ProcessDestroys();
        }

        // What Application.LoadLevelAsync asks for: a load at the start of the next frame.
        internal static void RequestScene(string name) => _pendingScene = name;

        public static void Step()
        {
            FrameCount++;
            Time.Advance();
            Input.BeginFrame();
            if (_pendingScene != null)
            {
                string scene = _pendingScene;
                _pendingScene = null;
                LoadScene(scene);
                Input.DropKeyUps();
            }
            foreach ((int frame, Action action) entry in _later.ToArray())
            {
                if (entry.frame <= FrameCount)
                {
                    _later.Remove(entry);
                    Guard(entry.action);
                }
            }
            StartNewBehaviours();
            // Physics steps once per frame, and no FixedUpdate is ever sent, unlike Unity, which
            // steps physics on a fixed timestep, zero or more times per frame, with FixedUpdate at
            // each step.
            Physics2D.Simulate();
            Live<UI.ScrollRect>().ForEach(s => s.Drag());
            SendToAll("Update");
            Coroutine.StepAll();
            MonoBehaviour.StepInvokes();
            Live<Animator>().ForEach(a => a.Advance());
            SendToAll("LateUpdate");
            RenderImage();
            GuiLabels.Clear();
            // OnGUI runs once per frame here, whereas Unity may call it several times in one
            // frame, once for each GUI event.
            SendToAll("OnGUI");
            // Queued destroys finish after OnRenderImage and OnGUI, whereas Unity finishes them
            // before rendering.
            ProcessDestroys();
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            // Run assumes a fixed 60 frames per second, so Run(0.5f) steps 30 frames; a real
            // player's frame rate varies.
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step();
            }
        }

        public static void Later(Action action, int frames = 1) => _later.Add((FrameCount + frames, action));

        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefabRoot = true;
            return go;
        }

        internal static void Register(GameObject go) => _objects.Add(go);

        // Scripts and engine components of active scene objects that are enabled, in creation order.
        internal static List<T> Live<T>() where T : Component
        {
            List<T> live = new List<T>();
            foreach (GameObject go in _objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is T t && c.enabledCalled && !c.destroyed)
                    {
                        live.Add(t);
                    }
                }
            }
            return live;
        }

        // Start runs once, before the first Update, and not for an object waiting to be destroyed;
        // objects made by a Start are started in the same frame.
        private static void StartNewBehaviours()
        {
            List<MonoBehaviour> pending;
            while ((pending = Live<MonoBehaviour>().FindAll(b => !b.started && !Dying(b))).Count > 0)
            {
                foreach (MonoBehaviour b in pending)
                {
                    if (b.enabledCalled && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        Send(b, "Start", null);
                    }
                }
            }
        }

        private static bool Dying(Component c)
        {
            bool dying = c.destroyQueued;
            for (Transform t = c.transform; t != null; t = t.parentField)
            {
                dying |= t.gameObject.destroyQueued;
            }
            return dying;
        }

        private static void SendToAll(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started && b.enabledCalled && !b.destroyed)
                {
                    Send(b, message, null);
                }
            }
        }

        private static void RenderImage()
        {
            Camera main = Camera.main;
            if (main == null)
            {
                return;
            }
            _source ??= new RenderTexture(Screen.width, Screen.height, 24);
            _destination ??= new RenderTexture(Screen.width, Screen.height, 24);
            foreach (Component c in main.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour b && b.started && b.enabledCalled && !b.destroyed)
                {
                    Send(b, "OnRenderImage", _source, _destination);
                }
            }
        }

        // AddComponent: during a scene build the component waits for the build to end; otherwise it
        // gets Awake and OnEnable at once if its object is active.
        internal static void Added(Component c)
        {
            if (_building != null)
            {
                _building.Add(c);
            }
            else
            {
                RefreshComponent(c);
            }
        }

        // Instantiate's clone: woken at once, or queued like the build's own components.
        internal static void Created(GameObject root)
        {
            if (_building != null)
            {
                _building.AddRange(root.GetComponentsInChildren<Component>(true).Where(c => !(c is Transform)));
            }
            else
            {
                Refresh(root);
            }
        }

        // Brings an object and its children up to date with their active state.
        internal static void Refresh(GameObject go)
        {
            if (_building != null || go.destroyed || go.IsAsset)
            {
                return;
            }
            if (!go.activeInHierarchy)
            {
                Coroutine.StopAll(go);
            }
            foreach (Component c in go.components.ToArray())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        // Awake on the first activation, then OnEnable / OnDisable as the component's state changes.
        internal static void RefreshComponent(Component c)
        {
            if (_building != null || c.destroyed || c.gameObject == null || c.gameObject.IsAsset)
            {
                return;
            }
            if (!c.awoken && c.gameObject.activeInHierarchy)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
            bool enable = c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabledField) && !c.destroyed;
            if (enable && !c.enabledCalled)
            {
                c.enabledCalled = true;
                c.EngineEnable();
                Send(c, "OnEnable", null);
            }
            else if (!enable && c.enabledCalled)
            {
                c.enabledCalled = false;
                Send(c, "OnDisable", null);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            obj.destroyQueued = true;
            _destroyQueue.Add(obj);
        }

        private static void ProcessDestroys()
        {
            while (_destroyQueue.Count > 0)
            {
                Object[] batch = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
            _objects.RemoveAll(go => go.destroyed);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.parentField?.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                Finish(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                // Here a Transform is only flagged as destroyed, while Unity refuses to destroy a
                // Transform and logs an error.
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Finish(c);
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
        }

        private static void Finish(Component c)
        {
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Send(c, "OnDisable", null);
            }
            if (c.awoken)
            {
                Send(c, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        // Calls a script's message by name, private or public, converting arguments to the
        // parameter types; an exception is printed and the frame goes on. Engine components get none.
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), message);
            if (method == null)
            {
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            try
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = Convert(args != null && i < args.Length ? args[i] : null, parameters[i].ParameterType);
                }
                method.Invoke(target, values);
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException invocation ? invocation.InnerException : e);
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; found == null && t != null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 2);
            }
            return _methods[(type, name)] = found;
        }

        private static object Convert(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value) || !(value is IConvertible))
            {
                return value;
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        // Runs host-side code that calls into scripts (scheduled actions, button listeners).
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            // Only the exception's type, its message and the first stack frame go to Out, while
            // Unity logs the full stack trace.
            Out.WriteLine("Exception: " + e.GetType().FullName + ": " + e.Message);
            string first = e.StackTrace?.Split('\n')[0].Trim();
            if (!string.IsNullOrEmpty(first))
            {
                Out.WriteLine("  " + first);
            }
        }
    }
}
