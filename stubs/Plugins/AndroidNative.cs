// Stand-in for the Android native plugin: per-scene singletons, the AdMob controller with its
// banner and interstitial, immersive mode, Facebook init, local notifications, toasts and
// message dialogs.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine;

namespace UnionAssets.FLE
{
    /// <summary>
    /// An event the plugin dispatches to listeners registered by name.
    /// </summary>
    public class CEvent
    {
        public CEvent(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

/// <summary>
/// Gives one T per scene: the object is made on first use, and made again once the previous one
/// was destroyed (for example by a scene load, since it is not kept across loads).
/// </summary>
public static class SA_Singleton<T> where T : MonoBehaviour
{
    private static T current;

    public static T instance
    {
        get
        {
            if ((UnityEngine.Object)current == null)
            {
                current = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return current;
        }
    }
}

public enum GADBannerSize
{
    BANNER
}

/// <summary>
/// A banner made by AndroidAdMobController.CreateAdBanner. It can only be seen once loaded; Show
/// before that makes it appear when the load completes.
/// </summary>
public class GoogleMobileAdBanner
{
    internal GoogleMobileAdBanner()
    {
        ShowOnLoad = true;
    }

    /// <summary>
    /// Whether the banner shows itself when its load completes.
    /// </summary>
    public bool ShowOnLoad { get; set; }

    internal bool IsLoaded { get; private set; }

    public bool IsVisible { get; private set; }

    public void Show()
    {
        if (!IsLoaded)
        {
            ShowOnLoad = true;
            Debug.Log("AdMob banner not loaded yet; it will show once loaded");
            return;
        }
        IsVisible = true;
        Console.WriteLine("[banner] shown");
    }

    public void Hide()
    {
        if (!IsLoaded)
        {
            ShowOnLoad = false;
        }
        IsVisible = false;
        Console.WriteLine("[banner] hidden");
    }

    internal void MarkLoaded()
    {
        IsLoaded = true;
    }
}

/// <summary>
/// Loads banners and interstitials a short time after they are asked for, in game time, and
/// tells listeners by event name ("on_banner_ad_loaded", "on_interstitial_ad_closed").
/// </summary>
public class AndroidAdMobController : MonoBehaviour
{
    /// <summary>
    /// Seconds of game time a banner or interstitial takes to load.
    /// </summary>
    public const float LoadSeconds = 1f;

    private readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();
    private readonly List<GoogleMobileAdBanner> loadingBanners = new List<GoogleMobileAdBanner>();
    private readonly List<float> bannerReadyTimes = new List<float>();
    private bool initialized;
    private string bannersUnitId;
    private string interstitialsUnitId;
    private bool interstitialLoading;
    private float interstitialReadyTime;

    private bool IsInterstitialLoaded;

    public void Init(string bannersUnitId)
    {
        this.bannersUnitId = bannersUnitId;
        initialized = true;
        Console.WriteLine("[admob] init, banner unit " + Describe(bannersUnitId));
    }

    public void SetInterstisialsUnitID(string interstitialsUnitId)
    {
        this.interstitialsUnitId = interstitialsUnitId;
        Console.WriteLine("[admob] interstitial unit " + Describe(interstitialsUnitId));
    }

    public void addEventListener(string eventName, Action<CEvent> handler)
    {
        List<Action<CEvent>> handlers;
        if (!listeners.TryGetValue(eventName, out handlers))
        {
            handlers = new List<Action<CEvent>>();
            listeners[eventName] = handlers;
        }
        handlers.Add(handler);
    }

    /// <summary>
    /// Returns the banner at once; it loads LoadSeconds later (in Update), provided Init was called
    /// with a non-empty banner unit id.
    /// </summary>
    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        GoogleMobileAdBanner banner = new GoogleMobileAdBanner();
        if (!initialized || string.IsNullOrEmpty(bannersUnitId))
        {
            Console.WriteLine("[admob] banner will not load: Init was not called with a banner unit id");
            return banner;
        }
        loadingBanners.Add(banner);
        bannerReadyTimes.Add(Time.time + LoadSeconds);
        Console.WriteLine("[admob] banner " + size + " at " + anchor + " loading");
        return banner;
    }

    /// <summary>
    /// Starts loading an interstitial; it is loaded LoadSeconds later (in Update). Needs Init and
    /// a non-empty interstitial unit id.
    /// </summary>
    public void LoadInterstitialAd()
    {
        if (!initialized || string.IsNullOrEmpty(interstitialsUnitId))
        {
            Console.WriteLine("[admob] interstitial not loaded: Init and an interstitial unit id are needed");
            return;
        }
        if (IsInterstitialLoaded || interstitialLoading)
        {
            Debug.Log("AdMob interstitial already loaded or loading");
            return;
        }
        interstitialLoading = true;
        interstitialReadyTime = Time.time + LoadSeconds;
        Console.WriteLine("[admob] interstitial loading");
    }

    public void ShowInterstitialAd()
    {
        if (!IsInterstitialLoaded)
        {
            Debug.Log("AdMob interstitial not loaded; nothing shown");
            return;
        }
        Console.WriteLine("[ad] admob interstitial");
        IsInterstitialLoaded = false;
        Dispatch("on_interstitial_ad_closed");
    }

    private void Update()
    {
        if (interstitialLoading && Time.time >= interstitialReadyTime)
        {
            interstitialLoading = false;
            IsInterstitialLoaded = true;
            Console.WriteLine("[admob] interstitial loaded");
        }

        for (int i = 0; i < loadingBanners.Count; i++)
        {
            if (Time.time < bannerReadyTimes[i])
            {
                continue;
            }
            GoogleMobileAdBanner banner = loadingBanners[i];
            loadingBanners.RemoveAt(i);
            bannerReadyTimes.RemoveAt(i);
            i--;

            banner.MarkLoaded();
            Console.WriteLine("[admob] banner loaded");
            if (banner.ShowOnLoad)
            {
                banner.Show();
            }
            Dispatch("on_banner_ad_loaded");
        }
    }

    private void Dispatch(string eventName)
    {
        List<Action<CEvent>> handlers;
        if (!listeners.TryGetValue(eventName, out handlers))
        {
            return;
        }
        CEvent e = new CEvent(eventName);
        foreach (Action<CEvent> handler in handlers.ToArray())
        {
            handler(e);
        }
    }

    private static string Describe(string value)
    {
        return string.IsNullOrEmpty(value) ? "(empty)" : value;
    }
}

public class ImmersiveMode : MonoBehaviour
{
    public void EnableImmersiveMode()
    {
        Console.WriteLine("[immersive] system bars hidden");
    }
}

public class SPFacebook : MonoBehaviour
{
    public void Init()
    {
        Console.WriteLine("[facebook] init");
    }
}

/// <summary>
/// A notification waiting to be delivered by the device.
/// </summary>
public class ScheduledNotification
{
    public ScheduledNotification(string title, string message, int seconds)
    {
        Title = title;
        Message = message;
        Seconds = seconds;
    }

    public string Title { get; private set; }

    public string Message { get; private set; }

    /// <summary>
    /// Delay from scheduling to delivery, in seconds.
    /// </summary>
    public int Seconds { get; private set; }
}

/// <summary>
/// The device's notification service: one for the whole process, kept across scene loads.
/// </summary>
public class AndroidNotificationManager
{
    private static readonly AndroidNotificationManager single = new AndroidNotificationManager();

    private readonly List<ScheduledNotification> pending = new List<ScheduledNotification>();

    private AndroidNotificationManager()
    {
    }

    public static AndroidNotificationManager instance
    {
        get
        {
            return single;
        }
    }

    public IReadOnlyList<ScheduledNotification> Pending
    {
        get
        {
            return pending.AsReadOnly();
        }
    }

    public void ScheduleLocalNotification(string title, string message, int seconds)
    {
        pending.Add(new ScheduledNotification(title, message, seconds));
        Console.WriteLine("[notification] in " + seconds + "s: " + title + ": " + message);
    }

    public void CancelAllLocalNotifications()
    {
        int count = pending.Count;
        pending.Clear();
        Console.WriteLine("[notification] cancelled all (" + count + " pending)");
    }
}

public static class AndroidToast
{
    public static void ShowToastNotification(string text)
    {
        Console.WriteLine("[toast] " + text);
    }

    public static void ShowToastNotification(string text, int duration)
    {
        ShowToastNotification(text);
    }
}

public static class AndroidMessage
{
    public static void Create(string title, string message, string ok)
    {
        Console.WriteLine("[dialog] " + title + ": " + message + " [" + ok + "]");
    }
}
