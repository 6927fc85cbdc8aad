using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one process-wide scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the scene that example/ builds, with fresh preferences of its own, plays it
/// through the player's commands, and quits it at the end. What the stand-ins print is kept.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "guess-master-tests.prefs");
        PlayerPrefs.DeleteAll();
        Console.SetOut(printed);
    }

    public void Dispose()
    {
        Application.Quit();
        Console.SetOut(console);
    }

    protected string Printed
    {
        get { return printed.ToString(); }
    }

    /// <summary>A launch after the first one (the tutorial seen), given time to build the level.</summary>
    protected static void Launch(bool tutorialSeen = true)
    {
        if (tutorialSeen)
        {
            PlayerPrefs.SetInt("isFirstLaunch", 0);
        }
        GameScene.Load();
        Player.Wait(3);
    }

    /// <summary>Quits, reads the preferences back from their file, and launches again.</summary>
    protected static void Restart()
    {
        Application.Quit();
        PlayerPrefs.Path = PlayerPrefs.Path;
        GameScene.Load();
        Player.Wait(3);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Run(command);
        }
    }

    protected static string Label(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static float Scale(string name)
    {
        return GameObject.Find(name).transform.localScale.x;
    }

    protected static bool Pressable(string name)
    {
        return GameObject.Find(name).GetComponent<Button>().interactable;
    }

    /// <summary>The answer's slots in grid order: empty boxes and placed letters.</summary>
    protected static List<GameObject> Slots()
    {
        var slots = new List<GameObject>();
        for (int i = 1; i <= 4; i++)
        {
            foreach (Transform child in GameObject.Find("TextGrid" + i).transform)
            {
                if (child.tag == "TextBox" || child.tag == "Letter")
                {
                    slots.Add(child.gameObject);
                }
            }
        }
        return slots;
    }

    /// <summary>What the slots spell, with '_' for an empty box.</summary>
    protected static string Spelled()
    {
        return string.Concat(Slots().Select(s => s.tag == "Letter" ? s.name : "_"));
    }

    protected static List<GameObject> Tiles()
    {
        var tiles = new List<GameObject>();
        foreach (Transform child in GameObject.Find("Letters(Grid)").transform)
        {
            if (child.tag == "Letter")
            {
                tiles.Add(child.gameObject);
            }
        }
        return tiles;
    }

    protected static bool IsDecoy(GameObject tile)
    {
        return tile.transform.GetChild(0).name == "OtherLetter";
    }

    /// <summary>Taps the tray tile that a player would take for this letter.</summary>
    protected static void TapTile(Func<GameObject, bool> which)
    {
        GameObject tile = Tiles().First(t => t.GetComponent<Button>().interactable && which(t));
        Do("tap Letters(Grid)/" + tile.transform.GetSiblingIndex(), "wait 0.5");
    }

    /// <summary>Fills every empty box with its right letter, tapping tiles as a player.</summary>
    protected static void Spell(string answer)
    {
        for (int i = 0; i < answer.Length; i++)
        {
            if (Spelled()[i] == '_')
            {
                string letter = answer[i].ToString();
                TapTile(t => t.name == letter && !IsDecoy(t));
            }
        }
        Player.Wait(2);
    }

    /// <summary>The current answer without spaces, from the answers file.</summary>
    protected static string Answer(int level)
    {
        string[] answers = File.ReadAllLines(Path.Combine(Resources.Root, "Mode1Answers.txt"));
        return answers[level - 1].Replace(" ", string.Empty);
    }
}
