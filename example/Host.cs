using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene as Unity would and turns the player's input lines into input
/// and frames.
/// </summary>
public static class Host
{
    /// <summary>
    /// Builds and loads the scene, then runs its first frame, where every script starts.
    /// </summary>
    public static GameScene Start()
    {
        var scene = GameScene.Build();
        Engine.Load();
        Engine.Frame();
        in_view = new HashSet<Renderer>(Engine.Visible);
        return scene;
    }

    static HashSet<Renderer> in_view;

    /// <summary>
    /// Runs frames for the given seconds, printing each text as it comes into view.
    /// </summary>
    static void Wait(float seconds, TextWriter output)
    {
        for (int n = Math.Max(1, (int)Math.Round(seconds / Engine.Step)); n > 0; n--)
        {
            Engine.Frame();
            foreach (var r in Engine.Visible)
                if (!in_view.Contains(r) && r.GetComponent<TextMesh>() is TextMesh text)
                    output.WriteLine($"  [{Time.time:0.00} s] {r.name}: {text.text}");
            in_view = new HashSet<Renderer>(Engine.Visible);
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// One line of input: a handler's name clicks that button; press, release and tap KEY; tilt X;
    /// mouse down|up|move X Y; wheel D; wait SECONDS; show.
    /// </summary>
    public static void Execute(string line, TextWriter output)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "wait": Wait(Number(words[1]), output); break;
            case "press": Input.SetKey(Enum.Parse<KeyCode>(words[1]), true); break;
            case "release": Input.SetKey(Enum.Parse<KeyCode>(words[1]), false); break;
            case "tap":
                Input.SetKey(Enum.Parse<KeyCode>(words[1]), true);
                Wait(Engine.Step, output);
                Input.SetKey(Enum.Parse<KeyCode>(words[1]), false);
                Wait(Engine.Step, output);
                break;
            case "tilt": Input.acceleration = new Vector3(Number(words[1]), 0, 0); break;
            case "wheel": Input.Scroll(Number(words[1])); break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[2]), Number(words[3]), 0);
                if (words[1] != "move") Input.SetMouseButton(0, words[1] == "down");
                break;
            case "show": Show(output); break;
            default:
                if (!Engine.Click(words[0], words.Skip(1).ToArray<object>()))
                    output.WriteLine("No button on screen handles " + words[0]);
                break;
        }
    }

    public static void Show(TextWriter output)
    {
        output.WriteLine("Screen: " + Screen_ID_Manager.Active_Screen_Id);
        foreach (var g in Engine.AllObjects())
        {
            var text = g.GetComponent<TextMesh>();
            if (text != null && Engine.IsVisible(g.GetComponent<Renderer>())) output.WriteLine("  " + g.name + ": " + text.text);
        }
        foreach (var label in GUI.Drawn) output.WriteLine("  GUI: " + label.text);
    }
}
