// Stand-in for the Chartboost SDK's ChartboostUI: one object per scene that caches an
// interstitial a short time (in game time) after it awakes and after each show.
using System;
using UnityEngine;

public class ChartboostUI : MonoBehaviour
{
    /// <summary>
    /// Seconds of game time an interstitial takes to cache.
    /// </summary>
    public const float CacheSeconds = 2f;

    private static ChartboostUI current;

    private bool caching;
    private float cachedTime;

    /// <summary>
    /// The scene's ChartboostUI, made on first use and made again once the previous one was
    /// destroyed.
    /// </summary>
    public static ChartboostUI Instance
    {
        get
        {
            if (current == null)
            {
                current = new GameObject("ChartboostUI").AddComponent<ChartboostUI>();
            }
            return current;
        }
    }

    private void Awake()
    {
        if (current == null)
        {
            current = this;
        }
        StartCaching();
    }

    /// <summary>
    /// Whether an interstitial is cached.
    /// </summary>
    public bool isReady()
    {
        return caching && Time.time >= cachedTime;
    }

    public void showInterstitial()
    {
        if (!isReady())
        {
            Debug.Log("Chartboost: no interstitial cached; nothing shown");
            return;
        }
        Console.WriteLine("[ad] chartboost interstitial");
        StartCaching();
    }

    private void StartCaching()
    {
        caching = true;
        cachedTime = Time.time + CacheSeconds;
    }
}
