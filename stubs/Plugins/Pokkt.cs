// Stand-in for the Pokkt SDK (namespace Pokkt): the performer interface that platform bridges
// implement, and the manager that caches and plays videos.
using System;

namespace Pokkt
{
    /// <summary>
    /// What a platform bridge (such as IOSPerformer) does for the manager.
    /// </summary>
    public interface IPerformer
    {
        void NotifyNative(string operation, string param);

        bool IsVideoAvailable();

        float GetVideoVC();

        string GetPokktSDKVersion();
    }

    /// <summary>
    /// Caches a video when auto-caching is switched on with an application id and a security key
    /// set, and plays the cached video on request.
    /// </summary>
    public class PokktManager
    {
        private static PokktManager single;

        private bool autoCaching;
        private bool videoCached;

        private PokktManager()
        {
        }

        public static string SecurityKey { get; set; }

        public static string ApplicationId { get; set; }

        public static string UserId { get; set; }

        public static string IntegrationType { get; set; }

        public static PokktManager GetInstance()
        {
            if (single == null)
            {
                single = new PokktManager();
            }
            return single;
        }

        public bool AutoCaching
        {
            get
            {
                return autoCaching;
            }
            set
            {
                autoCaching = value;
                if (autoCaching)
                {
                    CacheVideo();
                }
            }
        }

        public bool IsVideoAvailable()
        {
            return videoCached;
        }

        public void GetVideo(string screenName)
        {
            if (!videoCached)
            {
                Console.WriteLine("[pokkt] no video cached; nothing shown for " + screenName);
                return;
            }
            videoCached = false;
            Console.WriteLine("[ad] pokkt video " + screenName);
            if (autoCaching)
            {
                CacheVideo();
            }
        }

        private void CacheVideo()
        {
            if (videoCached)
            {
                return;
            }
            if (string.IsNullOrEmpty(ApplicationId) || string.IsNullOrEmpty(SecurityKey))
            {
                Console.WriteLine("[pokkt] cannot cache a video: application id and security key are needed");
                return;
            }
            videoCached = true;
            Console.WriteLine("[pokkt] video cached");
        }
    }
}
