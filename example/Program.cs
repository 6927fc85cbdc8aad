// The start: loads the game's scene, then reads a player's commands from standard input, one a
// line (see Player), until `quit` or the end of input quits the application.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameScene.Load();
        string line;
        while ((line = Console.ReadLine()) != null && Player.Run(line))
        {
        }
        Application.Quit();
    }
}
