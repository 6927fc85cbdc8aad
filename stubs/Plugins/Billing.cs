// Stand-in for the in-app billing plugin's PurchaseController: it connects to the store, and
// nothing is ever bought, so no purchase is ever granted.
using System;

public class PurchaseController
{
    private static readonly PurchaseController single = new PurchaseController();

    private PurchaseController()
    {
    }

    public static PurchaseController Instance
    {
        get
        {
            return single;
        }
    }

    private bool IsConnected;

    public void Initialize()
    {
        if (IsConnected)
        {
            Console.WriteLine("[billing] already connected");
            return;
        }
        IsConnected = true;
        Console.WriteLine("[billing] connected");
    }
}
