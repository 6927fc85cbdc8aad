// The host's input: typed commands stand for a player's taps and drags; game time moves only in
// `wait` and in a drag's few frames.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Thirty frames per game second; every frame the host runs advances time by exactly this much.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>Runs one command; false when it asks to quit.</summary>
    public static bool Run(string line)
    {
        // Splits at the first space only, so the argument keeps any further spaces. For example,
        // "tap  Home" gives the command tap and, after trimming, the argument Home.
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
        {
            // An empty line does nothing, and reading goes on.
            case "":
                break;
            case "tap":
                Tap(argument);
                break;
            case "wait":
                // Numbers are read in the invariant culture, so the decimal mark is always a
                // point.
                Wait(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "drag":
                Drag(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "show":
                GameObject shown = Find(argument);
                if (shown == null)
                {
                    Console.WriteLine("nothing to show at " + argument);
                }
                else
                {
                    Show(shown, string.Empty);
                }
                break;
            case "pause":
                Application.Pause();
                break;
            case "resume":
                Application.Resume();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: tap NAME | tap PARENT/N | wait S | drag DY | show NAME | pause | resume | quit");
                break;
        }
        return true;
    }

    public static void Wait(float seconds)
    {
        // Runs the nearest whole number of frames: wait 1 runs 30, wait 0.5 runs 15, and a wait
        // under half a frame runs none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            Application.RunFrame(FrameTime);
        }
    }

    /// <summary>The active object NAME, or PARENT's child N.</summary>
    public static GameObject Find(string path)
    {
        // Splits at the last slash: the part before it is looked up by name, and the part after it
        // must be a child index. For example, DailyReward/0 is ClaimDay1 and DailyReward/6 is
        // ClaimDay7.
        int slash = path.LastIndexOf('/');
        if (slash < 0)
        {
            return GameObject.Find(path);
        }
        GameObject parent = GameObject.Find(path.Substring(0, slash));
        int index;
        // A missing parent, a non-number or an out-of-range index gives null, and so does an
        // inactive child.
        if (parent == null || !int.TryParse(path.Substring(slash + 1), out index) || index < 0 || index >= parent.transform.childCount)
        {
            return null;
        }
        GameObject child = parent.transform.GetChild(index).gameObject;
        return child.activeInHierarchy ? child : null;
    }

    public static void Tap(string path)
    {
        GameObject target = Find(path);
        // Only objects with a Button can be tapped; a zero-scale object still counts, as it stays
        // active.
        Button button = target != null ? target.GetComponent<Button>() : null;
        if (button == null)
        {
            Console.WriteLine("nothing to tap at " + path);
        }
        else if (!button.interactable)
        {
            Console.WriteLine(path + " cannot be pressed");
        }
        else
        {
            try
            {
                // An exception from a click handler is logged instead of thrown, so one failing
                // click does not end Program's command loop.
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>Moves the gallery's list by dy over five frames, as a finger would.</summary>
    public static void Drag(float dy)
    {
        // Each of the five frames moves the list a fifth of dy: drag 500 moves it 100 per frame
        // over 1/6 s of game time.
        Transform list = GameObject.Find("LevelButtonGrid").transform;
        for (int i = 0; i < 5; i++)
        {
            list.localPosition = list.localPosition + new Vector3(0, dy / 5, 0);
            Application.RunFrame(FrameTime);
        }
    }

    /// <summary>
    /// Prints one line per object with its name, text, sprite, texture, button state, alpha and
    /// scale, then its active children, indented two more spaces.
    /// </summary>
    static void Show(GameObject go, string indent)
    {
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        RawImage raw = go.GetComponent<RawImage>();
        Button button = go.GetComponent<Button>();
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        if (text != null)
        {
            line += " \"" + text.text + "\"";
        }
        if (image != null && image.sprite != null)
        {
            line += " sprite " + image.sprite.name;
        }
        if (raw != null)
        {
            line += raw.texture != null && raw.enabled ? " texture " + raw.texture.name : " no picture";
        }
        if (button != null)
        {
            line += button.interactable ? " [button]" : " [button off]";
        }
        // A CanvasGroup's alpha wins over the image's, and a disabled image shows alpha 0.
        if (group != null)
        {
            line += " alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture);
        }
        else if (image != null)
        {
            line += " alpha " + (image.enabled ? image.color.a : 0).ToString("0.##", CultureInfo.InvariantCulture);
        }
        Vector3 scale = go.transform.localScale;
        // Equal x and y print as one number, so a hidden object shows scale 0.
        line += " scale " + (scale.x == scale.y ? scale.x.ToString("0.##", CultureInfo.InvariantCulture) : scale.ToString());
        Console.WriteLine(line);
        foreach (Transform child in go.transform)
        {
            // A child switched off is skipped together with its whole subtree.
            if (child.gameObject.activeSelf)
            {
                Show(child.gameObject, indent + "  ");
            }
        }
    }
}
