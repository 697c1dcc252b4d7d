using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays through the example's scenes and commands, from fresh prefs and statics.</summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        GameDesign.isnext = GameDesign.isCheckPointCollected = false;
        Obstacles.isFailAdAllowed = Application.isPlaying = true;
        MenuUserInterface.Level = MenuUserInterface.CarSelected = 1;
        MenuUserInterface.Currentlives = 2;
        Time.timeScale = 1;
        Input.touches.Clear();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    protected static bool Active(string name) { return Program.Find(name).activeSelf; }

    protected static string Text(string name) { return Program.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>What the lines write to the player's log (standard error) or to standard output.</summary>
    protected static string Log(bool error, params string[] lines)
    {
        TextWriter old = error ? Console.Error : Console.Out;
        StringWriter log = new StringWriter();
        if (error) Console.SetError(log); else Console.SetOut(log);
        try { Run(lines); }
        finally { if (error) Console.SetError(old); else Console.SetOut(old); }
        return log.ToString();
    }
}
