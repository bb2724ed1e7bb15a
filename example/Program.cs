using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts a screen from the saved profile: example [--cheats] [location] [level] for the level
/// screen, example --awards for the menu with its awards panel, example --buildings for the
/// building screen. Each line typed is one frame's input: key names (q, 1, ...), esc, click,
/// mouse X Y, and on the menu awards for its Awards button. After each line the frames that its
/// effects need are run and the screen is shown.
/// </summary>
public static class Program
{
    public static int Main(string[] iArgs)
    {
        s_SaveData.LoadCurrentProfile();

        List<int> lNumbers = new List<int>();
        string lScreen = "--level";
        foreach (string lArg in iArgs)
        {
            if (lArg == "--cheats")
                s_Common.cheatKeys = true;
            else if (lArg == "--awards" || lArg == "--buildings")
                lScreen = lArg;
            else
                lNumbers.Add(int.Parse(lArg));
        }

        s_Awards lAwards = null;
        Func<string> lDescribe = LevelScreen.Describe;
        if (lScreen == "--awards")
        {
            lAwards = MenuScreen.Build();
            lDescribe = () => MenuScreen.Describe(lAwards);
        }
        else if (lScreen == "--buildings")
        {
            BuildingScreen.Build();
            lDescribe = BuildingScreen.Describe;
        }
        else
            LevelScreen.Build(lNumbers.Count > 0 ? lNumbers[0] : 0, lNumbers.Count > 1 ? lNumbers[1] : 0);
        Host.Frame();
        Host.Settle();
        Console.Write(lDescribe());

        string lLine;
        while ((lLine = Console.ReadLine()) != null)
        {
            string[] lKeys = Parse(lLine, out Vector3? lMouse);
            // The menu's Awards button, while the menu takes input.
            if (lAwards != null && s_MainMenu.instance.updateInput && Array.IndexOf(lKeys, "awards") >= 0)
                lAwards.Open();
            Host.Frame(lMouse, lKeys);
            Host.Settle();
            Console.WriteLine("> " + lLine);
            Console.Write(lDescribe());
        }
        return 0;
    }

    /// <summary>
    /// The keys of one typed line, and the mouse position when it names one.
    /// </summary>
    public static string[] Parse(string iLine, out Vector3? oMouse)
    {
        List<string> lKeys = new List<string>();
        oMouse = null;
        string[] lWords = iLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lWords.Length; i++)
        {
            if (lWords[i] == "mouse" && i + 2 < lWords.Length)
            {
                oMouse = new Vector3(float.Parse(lWords[i + 1]), float.Parse(lWords[i + 2]), 0f);
                i += 2;
            }
            else if (lWords[i] == "click")
                lKeys.Add("mouse 0");
            else if (lWords[i] == "esc")
                lKeys.Add("escape");
            else
                lKeys.Add(lWords[i]);
        }
        return lKeys.ToArray();
    }
}
