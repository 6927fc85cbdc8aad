// Stand-in for the BFIO interstitial SDK: the listener interface the game implements, and a
// client whose ad requests are answered a short time later, in game time.
using System;
using UnityEngine;

/// <summary>
/// Receives the outcome of BFIO ad requests and the player's actions on the ad.
/// </summary>
public interface AdListener
{
    void onInterstitialFailed(string args);

    void onInterstitialStarted(string args);

    void onInterstitialClicked(string args);

    void onInterstitialDismissed(string args);

    void onInterstitialCompleted(string args);

    void onReceiveInterstitial(string args);
}

/// <summary>
/// One client for the process. A request with both ids set is answered with
/// onReceiveInterstitial AnswerSeconds of game time later; one with an id missing fails at once.
/// </summary>
public class UnityBFIO
{
    /// <summary>
    /// Seconds of game time between a request and its answer.
    /// </summary>
    public const float AnswerSeconds = 1f;

    private static UnityBFIO single;

    private AdListener listener;
    private bool requestPending;
    private float answerTime;
    private BFIOTicker ticker;

    private UnityBFIO()
    {
    }

    // An interstitial has arrived and was not yet dismissed.
    private bool IsAdReceived;

    /// <summary>
    /// Returns the client, now answering the given listener. The ids are checked by requestAD.
    /// </summary>
    public static UnityBFIO getInstance(string appID, string adUnitID, AdListener listener)
    {
        if (single == null)
        {
            single = new UnityBFIO();
        }
        single.listener = listener;
        return single;
    }

    public void requestAD(string appID, string adUnitID)
    {
        if (string.IsNullOrEmpty(appID) || string.IsNullOrEmpty(adUnitID))
        {
            Console.WriteLine("[bfio] request failed: app id and ad unit id are needed");
            if (listener != null)
            {
                listener.onInterstitialFailed("missing app id or ad unit id");
            }
            return;
        }
        if (!ticker)
        {
            // A request left pending by an ended application is lost with its ticker.
            requestPending = false;
            GameObject tickerObject = new GameObject("UnityBFIO");
            UnityEngine.Object.DontDestroyOnLoad(tickerObject);
            ticker = tickerObject.AddComponent<BFIOTicker>();
            ticker.Client = this;
        }
        if (requestPending)
        {
            Debug.Log("BFIO request already pending");
            return;
        }
        requestPending = true;
        answerTime = Time.time + AnswerSeconds;
        Console.WriteLine("[bfio] interstitial requested");
    }

    /// <summary>
    /// Stands for the player closing the received ad; does nothing when none was received.
    /// </summary>
    public void Dismiss()
    {
        if (!IsAdReceived)
        {
            Debug.Log("BFIO: no interstitial to dismiss");
            return;
        }
        IsAdReceived = false;
        Console.WriteLine("[ad] bfio interstitial dismissed");
        if (listener != null)
        {
            listener.onInterstitialDismissed("");
        }
    }

    internal void Tick()
    {
        if (!requestPending || Time.time < answerTime)
        {
            return;
        }
        requestPending = false;
        IsAdReceived = true;
        Console.WriteLine("[bfio] interstitial received");
        if (listener != null)
        {
            listener.onReceiveInterstitial("");
        }
    }
}

/// <summary>
/// The client's hidden object that lets it answer requests as game time passes.
/// </summary>
internal class BFIOTicker : MonoBehaviour
{
    internal UnityBFIO Client;

    private void Update()
    {
        if (Client != null)
        {
            Client.Tick();
        }
    }
}
