/*
 * Keeps one BFIO interstitial on request. Start creates the client with this object as its
 * listener and asks for an ad. The static isReady flag turns true when an ad is received, and
 * false after dismissal or completion, when the next ad is requested. A failure leaves the flag
 * unchanged.
 */
using UnityEngine;

public class BeachUI : MonoBehaviour, AdListener
{
    public string appID = "<your bfio app id>";
    public string adUnitID = "<your bfio ad unit id>";

    public static BeachUI Instance;
    public UnityBFIO unityBFIO;

    public static bool isReady;

    void Start()
    {
        Instance = this;

        unityBFIO = UnityBFIO.getInstance(appID, adUnitID, this);
        unityBFIO.requestAD(appID, adUnitID);
    }

    void OnGUI()
    {
    }

    public void onInterstitialFailed(string args)
    {
    }

    public void onInterstitialStarted(string args)
    {
    }

    public void onInterstitialClicked(string args)
    {
    }

    public void onInterstitialDismissed(string args)
    {
        unityBFIO.requestAD(appID, adUnitID);
        isReady = false;
    }

    public void onInterstitialCompleted(string args)
    {
        unityBFIO.requestAD(appID, adUnitID);
        isReady = false;
    }

    public void onReceiveInterstitial(string args)
    {
        isReady = true;
    }
}
