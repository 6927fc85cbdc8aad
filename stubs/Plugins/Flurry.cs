// Stand-in for the Flurry analytics SDK (ByteFlurry wrapper): a session per app run and the
// events logged in it, kept in a process-wide log that a test can read.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One event logged in a Flurry session.
/// </summary>
public class FlurryEvent
{
    internal FlurryEvent(string id, Dictionary<string, string> parameters, bool timed)
    {
        Id = id;
        Parameters = new Dictionary<string, string>(parameters ?? new Dictionary<string, string>());
        Timed = timed;
    }

    public string Id { get; private set; }

    public IReadOnlyDictionary<string, string> Parameters { get; private set; }

    public bool Timed { get; private set; }

    /// <summary>
    /// For a timed event, whether EndTimedEvent has closed it.
    /// </summary>
    public bool Ended { get; internal set; }
}

/// <summary>
/// Flurry is process-wide: the session state and the event log are shared by every ByteFlurry.
/// StartSession clears the log; events logged with no session open are dropped.
/// </summary>
public class ByteFlurry
{
    private static readonly List<FlurryEvent> events = new List<FlurryEvent>();
    private static bool sessionOpen;

    private readonly string apiKey;

    public ByteFlurry(string apiKey)
    {
        this.apiKey = apiKey;
    }

    public static IReadOnlyList<FlurryEvent> Events
    {
        get
        {
            return events.AsReadOnly();
        }
    }

    public void StartSession()
    {
        if (string.IsNullOrEmpty(apiKey))
        {
            Console.WriteLine("[flurry] session not started: no api key");
            return;
        }
        events.Clear();
        sessionOpen = true;
        Console.WriteLine("[flurry] session started");
    }

    public void EndSession()
    {
        if (!sessionOpen)
        {
            Console.WriteLine("[flurry] end session ignored: no session open");
            return;
        }
        sessionOpen = false;
        Console.WriteLine("[flurry] session ended (" + events.Count + " events)");
    }

    public void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed)
    {
        string text = Describe(eventId, parameters, timed);
        if (!sessionOpen)
        {
            Console.WriteLine("[flurry] dropped (no session) " + text);
            return;
        }
        events.Add(new FlurryEvent(eventId, parameters, timed));
        Console.WriteLine("[flurry] " + text);
    }

    public void EndTimedEvent(string eventId)
    {
        if (!sessionOpen)
        {
            Console.WriteLine("[flurry] dropped (no session) end " + eventId);
            return;
        }
        FlurryEvent open = events.LastOrDefault(e => e.Id == eventId && e.Timed && !e.Ended);
        if (open == null)
        {
            Console.WriteLine("[flurry] end " + eventId + " ignored: no open timed event");
            return;
        }
        open.Ended = true;
        Console.WriteLine("[flurry] end " + eventId);
    }

    private static string Describe(string eventId, Dictionary<string, string> parameters, bool timed)
    {
        string text = "event " + eventId;
        if (parameters != null && parameters.Count > 0)
        {
            text += " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
        }
        if (timed)
        {
            text += " timed";
        }
        return text;
    }
}
