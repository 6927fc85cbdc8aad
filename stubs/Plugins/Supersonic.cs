// Stand-in for the Supersonic SDK: initialization and the pause/resume calls that follow the
// application's own pause state.
using System;

public static class Supersonic
{
    private static bool IsInitialized;

    public static bool IsPaused { get; private set; }

    public static void init()
    {
        if (IsInitialized)
        {
            Console.WriteLine("[supersonic] init (already initialized)");
            return;
        }
        IsInitialized = true;
        Console.WriteLine("[supersonic] initialized");
    }

    public static void onPause()
    {
        IsPaused = true;
        Console.WriteLine("[supersonic] paused");
    }

    public static void onResume()
    {
        IsPaused = false;
        Console.WriteLine("[supersonic] resumed");
    }
}
