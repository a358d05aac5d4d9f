// The one shared helper: launches the game afresh (engine, game statics and, unless kept, the
// PlayerPrefs file) through the example's scene builders, and runs the host's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Game
{
    static string prefs = Path.Combine(Path.GetTempPath(), "racing-tests-prefs.txt");
    static Dictionary<FieldInfo, object> initial;

    public static void Launch(bool keepPrefs = false)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
        if (!keepPrefs)
            File.Delete(prefs);
        // Static fields go back to their first values; collections and services start empty.
        if (initial == null)
            initial = typeof(GlobalData).Assembly.GetTypes().Concat(typeof(UnityEngine.Object).Assembly.GetTypes())
                .Where(type => !type.IsGenericTypeDefinition && !type.IsDefined(typeof(CompilerGeneratedAttribute)))
                .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(field => !field.IsLiteral && !field.IsInitOnly)
                .ToDictionary(field => field, field => field.GetValue(null));
        foreach (var pair in initial)
            pair.Key.SetValue(null, pair.Value == null || pair.Value is ValueType || pair.Value is string
                ? pair.Value : Activator.CreateInstance(pair.Value.GetType()));
        Scenes.Register();
        SceneManager.Load(0);
    }

    // A fresh launch with the name "Alice" saved goes to the menu; any other scene is then loaded
    // as its caller would and started. Returns what was printed.
    public static string Open(int scene)
    {
        Launch();
        PlayerPrefs.SetString("PlayerName", "Alice");
        string output = Run("wait 0.5");
        if (scene != 1)
        {
            Application.LoadLevel(scene);
            output += Run("wait 0.1");
        }
        return output;
    }

    // The race scene after its start lights: isStart is true.
    public static void Race()
    {
        Open(4);
        Run("wait 4.2");
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>()[0];
    }

    // Runs the commands and returns what they printed.
    public static string Run(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
                Host.Execute(command);
        });
    }

    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
