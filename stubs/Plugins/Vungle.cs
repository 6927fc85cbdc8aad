// Stand-in for the Vungle SDK: the events the game subscribes to and the cached-advert check.
// Nothing in the game initializes Vungle, so no advert is ever cached and no event is raised.
using System;

public static class Vungle
{
    // Only a cached advert could be played; nothing caches one here.
    private static bool advertCached = false;

#pragma warning disable CS0067 // raised only when an advert plays, which never happens here
    public static event Action onAdStartedEvent;

    public static event Action onAdEndedEvent;

    public static event Action<double, double> onAdViewedEvent;

    public static event Action onCachedAdAvailableEvent;
#pragma warning restore CS0067

    public static bool isAdvertAvailable()
    {
        return advertCached;
    }
}
