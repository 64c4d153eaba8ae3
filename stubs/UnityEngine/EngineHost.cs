// Stands in for the engine's player loop: the one entry a host program uses to register scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        sealed class SceneRoot
        {
            public string name;
            public Type[] componentTypes;
            public Action<GameObject> layout;
        }

        sealed class PendingInvoke
        {
            public MonoBehaviour target;
            public string methodName;
            public float time;
            public float repeatRate;
        }

        // Scene name -> its root objects, in the order the host registered them; the order is the build index.
        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, List<SceneRoot>> sceneRoots = new Dictionary<string, List<SceneRoot>>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly List<Action> frameStartActions = new List<Action>();
        static double lastFrameSeconds;

        // Set by Application.Quit: RunUntilQuit stops after the frame.
        public static bool QuitRequested { get; internal set; }

        // The folder whose files Resources.Load reads (src/Resources); found by walking up from the program if unset.
        public static string ResourcesPath { get; set; }

        // The folder behind Application.persistentDataPath (PlayerPrefs live there); a folder under the temp folder if unset.
        public static string PersistentDataPath { get; set; }

        internal static float RealSeconds
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        // Adds a root object, with these components, to what the scene creates when it loads.
        public static void AddSceneRoot(string sceneName, string rootName, params Type[] componentTypes)
        {
            AddSceneRoot(sceneName, rootName, null, componentTypes);
        }

        // The same, with the part of the scene's hierarchy the placeholders can't guess, laid out before the root wakes.
        public static void AddSceneRoot(string sceneName, string rootName, Action<GameObject> layout, params Type[] componentTypes)
        {
            RegisterScene(sceneName);
            sceneRoots[sceneName].Add(new SceneRoot { name = rootName, componentTypes = componentTypes, layout = layout });
        }

        // Makes a scene known (its build index is the order of registration), with no roots yet.
        public static void RegisterScene(string sceneName)
        {
            if (!sceneRoots.ContainsKey(sceneName))
            {
                sceneNames.Add(sceneName);
                sceneRoots[sceneName] = new List<SceneRoot>();
            }
        }

        internal static int SceneIndex(string sceneName)
        {
            return sceneNames.IndexOf(sceneName);
        }

        internal static string SceneName(int buildIndex)
        {
            return buildIndex >= 0 && buildIndex < sceneNames.Count ? sceneNames[buildIndex] : null;
        }

        // Runs one frame with the real time passed since the last one (at most a third of a second).
        public static void RunFrame()
        {
            double now = clock.Elapsed.TotalSeconds;
            float deltaTime = Time.frameCount == 0 ? 0.02f : (float)Math.Min(now - lastFrameSeconds, 1.0 / 3.0);
            RunFrame(deltaTime);
        }

        // Runs frames until Application.Quit, at Application.targetFrameRate (30 when unset).
        public static void RunUntilQuit()
        {
            while (!QuitRequested)
            {
                double start = clock.Elapsed.TotalSeconds;
                RunFrame();
                double frameSeconds = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
                double rest = frameSeconds - (clock.Elapsed.TotalSeconds - start);
                if (rest > 0)
                    Thread.Sleep(TimeSpan.FromSeconds(rest));
            }
            SendToAll("OnApplicationQuit", null);
        }

        // Runs one frame that advances the game time by deltaTime seconds (scaled by Time.timeScale).
        public static void RunFrame(float deltaTime)
        {
            lastFrameSeconds = clock.Elapsed.TotalSeconds;
            Time.Advance(deltaTime);
            foreach (Action action in frameStartActions.ToArray())
            {
                frameStartActions.Remove(action);
                action();
            }
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                SendToAll("FixedUpdate", null);
                Coroutines.Run("fixed");
            }
            SendToAll("Update", null);
            RunInvokes();
            Coroutines.Run("update");
            SendToAll("LateUpdate", null);
            Coroutines.Run("end");
            RunDestroys();
        }

        // Destroys every object and forgets pending calls and scene loads: a fresh start, as tests need.
        public static void Reset()
        {
            foreach (GameObject gameObject in GameObject.live.ToArray())
                if (gameObject.transform.parent == null)
                    gameObject.DestroyNow();
            invokes.Clear();
            destroys.Clear();
            frameStartActions.Clear();
            QuitRequested = false;
        }

        // Runs the action at the start of the next frame (scene loads, asset requests).
        internal static void AtNextFrame(Action action)
        {
            frameStartActions.Add(action);
        }

        // Sends OnApplicationPause(paused) to every active script, as when the player goes to or leaves the background.
        public static void SendApplicationPause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
            SendToAll("OnApplicationFocus", !paused);
        }

        // Every started, active and enabled script gets the message (Update, LateUpdate, ...).
        static void SendToAll(string methodName, object argument)
        {
            foreach (MonoBehaviour behaviour in ActiveScripts())
                if (behaviour.isActiveAndEnabled && (behaviour.started || argument != null || methodName == "OnApplicationQuit"))
                {
                    MethodInfo method = FindMethod(behaviour.GetType(), methodName, argument != null ? 1 : 0);
                    if (method != null)
                        Call(behaviour, method, argument != null ? new[] { argument } : null);
                }
        }

        static List<MonoBehaviour> ActiveScripts()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject gameObject in GameObject.live.ToArray())
                if (!gameObject.destroyed && gameObject.activeInHierarchy)
                    foreach (Component component in gameObject.components)
                        if (component is MonoBehaviour behaviour && behaviour.enabled)
                            found.Add(behaviour);
            return found;
        }

        // Start runs once, before the first Update, for every script that is active and enabled.
        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour behaviour in ActiveScripts())
                    if (!behaviour.started && behaviour.isActiveAndEnabled)
                    {
                        behaviour.started = true;
                        any = true;
                        SendMessageToBehaviour(behaviour, "Start");
                    }
            }
        }

        // Calls the script's message method if its class has one; a Start that returns IEnumerator runs as a coroutine.
        internal static void SendMessageToBehaviour(Behaviour behaviour, string methodName)
        {
            if (!(behaviour is MonoBehaviour script))
                return;
            MethodInfo method = FindMethod(script.GetType(), methodName, 0);
            if (method == null)
                return;
            object result = Call(script, method, null);
            if (result is IEnumerator routine && !script.destroyed)
                script.StartCoroutine(routine);
        }

        // Calls the method of that name with the value (or with nothing if it takes nothing); false if there is none.
        internal static bool CallMethod(MonoBehaviour behaviour, string methodName, object value)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName, 1) ?? FindMethod(behaviour.GetType(), methodName, 0);
            if (method == null)
                return false;
            object result = Call(behaviour, method, method.GetParameters().Length == 1 ? new[] { value } : null);
            if (result is IEnumerator routine && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                behaviour.StartCoroutine(routine);
            return true;
        }

        static object Call(MonoBehaviour behaviour, MethodInfo method, object[] arguments)
        {
            try
            {
                return method.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException);
                return null;
            }
        }

        // The instance method of that name and parameter count declared by the script's class or its bases below MonoBehaviour.
        internal static MethodInfo FindMethod(Type type, string methodName, int parameterCount)
        {
            (Type, string, int) key = (type, methodName, parameterCount);
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type each = type; found == null && each != null && each != typeof(MonoBehaviour); each = each.BaseType)
                foreach (MethodInfo method in each.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (method.Name == methodName && method.GetParameters().Length == parameterCount && !method.IsGenericMethodDefinition)
                    {
                        found = method;
                        break;
                    }
            methods[key] = found;
            return found;
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
        {
            invokes.Add(new PendingInvoke { target = target, methodName = methodName, time = Time.time + time, repeatRate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour target, string methodName)
        {
            invokes.RemoveAll(each => each.target == (object)target && (methodName == null || each.methodName == methodName));
        }

        internal static bool IsInvoking(MonoBehaviour target, string methodName)
        {
            return invokes.Exists(each => each.target == (object)target && (methodName == null || each.methodName == methodName));
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke pending in invokes.ToArray())
            {
                if (pending.time > Time.time || !invokes.Contains(pending))
                    continue;
                if (pending.target.destroyed)
                {
                    invokes.Remove(pending);
                    continue;
                }
                if (pending.repeatRate > 0f)
                    pending.time += pending.repeatRate;
                else
                    invokes.Remove(pending);
                MethodInfo method = FindMethod(pending.target.GetType(), pending.methodName, 0);
                if (method == null)
                    Debug.LogError("Trying to Invoke method: " + pending.target.GetType().Name + "." + pending.methodName + " couldn't be called.");
                else
                    Call(pending.target, method, null);
            }
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            destroys.Add(new KeyValuePair<Object, float>(target, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> pending in destroys.ToArray())
                if (pending.Value <= Time.time)
                {
                    destroys.Remove(pending);
                    if (!pending.Key.destroyed)
                        pending.Key.DestroyNow();
                }
        }

        // Destroys every root not kept by DontDestroyOnLoad (unless adding), then creates the scene's registered roots.
        internal static void LoadSceneNow(string sceneName, LoadSceneMode mode)
        {
            if (!sceneRoots.TryGetValue(sceneName, out List<SceneRoot> roots))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject gameObject in GameObject.live.ToArray())
                    if (!gameObject.destroyed && gameObject.transform.parent == null && !gameObject.keptOnLoad)
                        gameObject.DestroyNow();
                Time.levelLoadTime = Time.time;
            }
            SceneManager.SetActiveSceneName(sceneName, mode);
            List<GameObject> created = new List<GameObject>();
            foreach (SceneRoot root in roots)
            {
                GameObject gameObject = new GameObject(root.name);
                gameObject.isPlaceholder = true;
                gameObject.SetActive(false);
                foreach (Type type in root.componentTypes)
                    gameObject.AddComponent(type);
                root.layout?.Invoke(gameObject);
                created.Add(gameObject);
            }
            foreach (GameObject gameObject in created)
                gameObject.SetActive(true);
        }
    }
}
