// The start: plays the engine's part. Registers the scene builders, loads scene 0 and reads commands,
// one a line, from standard input (see README.md).
using System;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
            Host.Execute(line);
        Console.WriteLine(Host.Saved());
    }
}
