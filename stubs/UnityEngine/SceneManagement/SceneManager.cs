// Stand-in for the Unity engine's scene management. No scene is written here: loading a scene makes an
// empty scene of that name and raises sceneLoaded; the code (or a test) puts the objects in it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal readonly int handle;

        internal Scene(int handle)
        {
            this.handle = handle;
        }

        public string name
        {
            get { return SceneManager.names.TryGetValue(handle, out var name) ? name : null; }
        }

        public bool isLoaded
        {
            get { return SceneManager.names.ContainsKey(handle); }
        }

        public bool IsValid()
        {
            return handle != 0;
        }

        public GameObject[] GetRootGameObjects()
        {
            var h = handle;
            return Engine.objects.Where(go => go.sceneHandle == h && go.transform.parent == null).ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.handle == b.handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.handle != b.handle;
        }

        public override bool Equals(object other)
        {
            return other is Scene s && s.handle == handle;
        }

        public override int GetHashCode()
        {
            return handle;
        }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        static int nextHandle = 1;
        static int active;

        internal static Scene dontDestroyOnLoad
        {
            get
            {
                var scene = names.FirstOrDefault(n => n.Value == "DontDestroyOnLoad");
                return new Scene(scene.Key != 0 ? scene.Key : Add("DontDestroyOnLoad"));
            }
        }

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static event Action<Scene> sceneUnloaded;

        public static int sceneCount
        {
            get { return names.Count(n => n.Value != "DontDestroyOnLoad"); }
        }

        static int Add(string name)
        {
            names[nextHandle] = name;
            return nextHandle++;
        }

        public static Scene GetActiveScene()
        {
            if (active == 0)
                active = Add("Untitled");
            return new Scene(active);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
                return false;
            active = scene.handle;
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(names.FirstOrDefault(n => n.Value == name).Key);
        }

        /// <summary>Moves a root object into a loaded scene, as the scene's own objects would stand there.</summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            go.MoveToScene(scene);
        }

        /// <summary>Single unloads every scene but the objects kept with DontDestroyOnLoad, and makes the new scene the active one.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // Loads at once here, unlike Unity, where LoadScene finishes in the next frame; code
            // after the call already sees the new scene active and sceneLoaded raised.
            if (mode == LoadSceneMode.Single)
                foreach (var handle in names.Keys.ToArray())
                    if (names[handle] != "DontDestroyOnLoad")
                        Unload(new Scene(handle));
            var scene = new Scene(Add(sceneName));
            if (mode == LoadSceneMode.Single || active == 0)
                active = scene.handle;
            sceneLoaded?.Invoke(scene, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }

        /// <summary>
        /// Unloads even the last loaded scene and is done at once in this stub, unlike Unity, which
        /// refuses to unload the last loaded scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            Unload(scene);
            return new AsyncOperation();
        }

        static void Unload(Scene scene)
        {
            if (!scene.isLoaded)
                return;
            foreach (var go in scene.GetRootGameObjects())
                Engine.DestroyNow(go);
            names.Remove(scene.handle);
            if (active == scene.handle)
                active = names.Keys.FirstOrDefault(h => names[h] != "DontDestroyOnLoad");
            sceneUnloaded?.Invoke(scene);
        }

        internal static void Reset()
        {
            names.Clear();
            active = 0;
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}

namespace UnityEngine
{
    /// <summary>Stand-in for the Unity engine's AsyncOperation: scene loads finish at once here.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }
    }
}
