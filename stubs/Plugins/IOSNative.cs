// Stand-in for the iOS native plugin's notification controller: the game asks it for
// notification permissions. This "device" is an Android phone, so nothing is asked of the player.
using System;

public class IOSNotificationController
{
    private static readonly IOSNotificationController single = new IOSNotificationController();

    private IOSNotificationController()
    {
    }

    public static IOSNotificationController instance
    {
        get
        {
            return single;
        }
    }

    public void RequestNotificationPermissions()
    {
        Console.WriteLine("[notification] permissions requested (iOS only; nothing shown on this device)");
    }
}
