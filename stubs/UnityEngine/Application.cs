// Stand-in for the Unity engine's application loop, for the host: load a scene built in code, run
// frames of a given length, and pass on pause, resume and quit.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isLoadingLevel
        {
            get { return Scene.loading; }
        }

        /// <summary>Runs one frame: Start where due, Update, then the coroutines.</summary>
        public static void RunFrame(float deltaTime)
        {
            Scene.Frame(deltaTime);
        }

        public static void Pause()
        {
            Scene.Broadcast("OnApplicationPause", true);
        }

        public static void Resume()
        {
            Scene.Broadcast("OnApplicationPause", false);
        }

        /// <summary>Sends OnApplicationQuit, then ends the application: every object goes, those
        /// kept across loads too, and game time starts again at the next launch.</summary>
        public static void Quit()
        {
            Scene.Broadcast("OnApplicationQuit");
            foreach (GameObject root in Scene.roots.ToArray())
            {
                Object.DestroyObject(root);
            }
            Time.time = 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys the loaded scene's objects (not those kept across loads), lets the host
        /// build the new one, then runs Awake and OnEnable on every active object.</summary>
        public static void LoadScene(Action build)
        {
            Scene.Load(build);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The game imports this namespace and calls nothing in it; this type only makes it exist.
    public static class Social
    {
    }
}
