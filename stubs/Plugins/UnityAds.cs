// Stand-in for the Unity Ads SDK (namespace UnityEngine.Advertisements): initialization with an
// app id, readiness per zone, and showing a video that always plays to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public bool pause { get; set; }

        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool initialized;
        private static string appId;

        /// <summary>
        /// This "device" is a supported Android phone.
        /// </summary>
        public static bool isSupported
        {
            get
            {
                return true;
            }
        }

        public static bool allowPrecache { get; set; }

        public static void Initialize(string appId, bool testMode)
        {
            Advertisement.appId = appId;
            initialized = true;
            Console.WriteLine("[unityads] initialize app " + Describe(appId) + (testMode ? " (test mode)" : ""));
        }

        /// <summary>
        /// Ready once initialized with a non-empty app id, and only for a non-empty zone.
        /// </summary>
        public static bool isReady(string zoneId)
        {
            return initialized && !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(zoneId);
        }

        /// <summary>
        /// Plays the zone's video to the end and reports Finished; reports Failed when not ready.
        /// </summary>
        public static void Show(string zoneId, ShowOptions options)
        {
            Action<ShowResult> callback = options != null ? options.resultCallback : null;

            if (!isReady(zoneId))
            {
                Debug.Log("Unity Ads: nothing ready for zone " + Describe(zoneId));
                if (callback != null)
                {
                    callback(ShowResult.Failed);
                }
                return;
            }

            Console.WriteLine("[ad] unity ads " + zoneId);
            if (callback != null)
            {
                callback(ShowResult.Finished);
            }
        }

        private static string Describe(string value)
        {
            return string.IsNullOrEmpty(value) ? "(empty)" : value;
        }
    }
}
