/*
 * Wraps a Flurry analytics session. Start opens the session with the Android key and publishes the
 * instance, and OnApplicationQuit ends the session. The event methods pass through to LogEvent
 * with optional parameters. Timed events pass true, so EndFlurryTimedEvent can later close them by
 * the same id.
 */
using System.Collections.Generic;
using UnityEngine;

public class ByteFlurryUI : MonoBehaviour
{
    public static ByteFlurryUI Instance;

    private ByteFlurry Flurry;

    public string FLURRY_API_KEY_AND = "<your flurry android api key>";
    public string FLURRY_API_KEY_IOS = "<your flurry ios api key>";

    // Use this for initialization
    void Start()
    {
        Instance = this;

        Flurry = new ByteFlurry(FLURRY_API_KEY_AND);

        Flurry.StartSession();
    }

    void OnApplicationQuit()
    {
        Flurry.EndSession();
    }

    /// <summary>
    /// Flurry is assigned only in Start, so calling any of these methods earlier throws a
    /// NullReferenceException.
    /// </summary>
    public void StartFlurryTimedEvent(string eventId)
    {
        Flurry.LogEvent(eventId, null, true);
    }

    public void StartFlurryTimedEvent(string eventId, Dictionary<string, string> dict)
    {
        Flurry.LogEvent(eventId, dict, true);
    }

    public void EndFlurryTimedEvent(string eventId)
    {
        Flurry.EndTimedEvent(eventId);
    }

    public void StartFlurryEvent(string eventId)
    {
        Flurry.LogEvent(eventId, null, false);
    }

    public void StartFlurryEvent(string eventId, Dictionary<string, string> dict)
    {
        Flurry.LogEvent(eventId, dict, false);
    }
}
