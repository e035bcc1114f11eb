using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part and no more. It loads Opening, or the scene named as the first argument, reads
/// one command a line from standard input, runs frames and prints what the screen would show.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Print(Start(args.Length > 0 ? args[0] : "Opening"));
        string line;
        while ((line = Console.ReadLine()) != null)
            Print(Do(line));
    }

    public static List<string> Start(string scene)
    {
        // Engine.Register assigns by key, so registering again just replaces each builder and
        // Start can be called many times.
        Scenes.Register();
        // Clearing here keeps lines from an earlier run out of this scene's first result.
        Engine.log.Clear();
        Engine.Load(scene);
        // One frame runs so the new scene's Start methods have already been called before the
        // first command arrives.
        Engine.Frame();
        return Output();
    }

    /// <summary>
    /// Runs one command and gives what it showed: "scene NAME", "NAME: text" and "sound NAME", or one error line.
    /// </summary>
    public static List<string> Do(string line)
    {
        // The split makes at most two parts, so an argument may hold spaces: "show Main Camera"
        // gives "show" and "Main Camera".
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        float seconds;
        if (words[0] == "click")
        {
            foreach (MonoBehaviour script in Engine.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()))
            {
                // Only public methods with no parameters, declared on the script's own class,
                // count as buttons, so inherited members such as StartCoroutine are never matched.
                // The first script in scene order that declares the name wins.
                MethodInfo onClick = script.GetType().GetMethod(argument, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (onClick != null)
                {
                    onClick.Invoke(script, null);
                    return Output();
                }
            }
            return Error("no button " + argument + " in this scene");
        }
        if (words[0] == "mouse" && (argument == "down" || argument == "up"))
        {
            Engine.mouseButton = argument == "down";
            return Output();
        }
        if (words[0] == "ball")
        {
            GameObject ball = Find("Ball");
            GameObject other = Engine.objects.FirstOrDefault(o => o.tag == argument);
            if (ball == null || other == null)
                return Error("no ball or no object tagged " + argument + " in this scene");
            // Engine.Collide does nothing while the ball is inactive, so this adds no lines after
            // the ball is switched off.
            Engine.Collide(ball, other);
            return Output();
        }
        // A wait whose argument does not parse as a number falls through to the usage error.
        if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            // The time is rounded to whole frames: "wait 1.5" runs 1.5 / 0.02 = 75 frames, and
            // "wait 0.005" runs none.
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                Engine.Frame();
            return Output();
        }
        if (words[0] == "show")
        {
            GameObject shown = Find(argument);
            if (shown == null)
                return Error("no object " + argument + " in this scene");
            // This branch runs no frame and leaves Engine.log alone, so pending lines come out
            // with the next command.
            return new List<string> { argument + ": active " + shown.activeSelf + ", position " + shown.transform.position + ", rotation " + shown.transform.localEulerAngles };
        }
        return Error("commands: click NAME, mouse down, mouse up, ball TAG, wait SECONDS, show NAME");
    }

    private static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name);
    }

    private static List<string> Output()
    {
        // The log is copied first, because the Clear on the next line would otherwise empty the
        // list that is returned.
        List<string> shown = new List<string>(Engine.log);
        Engine.log.Clear();
        return shown;
    }

    private static List<string> Error(string message)
    {
        return new List<string> { "error: " + message };
    }

    private static void Print(List<string> lines)
    {
        foreach (string line in lines)
            Console.WriteLine(line.Replace("\n", "\\n"));
    }
}
