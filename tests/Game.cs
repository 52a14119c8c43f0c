using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The stand-in engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A game folder made for the test, with scripts A and B, and the player on it.</summary>
public sealed class Game : IDisposable
{
    public readonly string Folder = Directory.CreateTempSubdirectory().FullName;
    public string Data => Path.Combine(Folder, "data");
    readonly StringWriter output = new();
    public Player Player;

    public Game()
    {
        Write("Scripts/A.txt", "Ann: Hello\n/ note\nBob: Hi<br>there\nchoice Go on=B|Stop=A\n");
        Write("Scripts/B.txt", "The end.");
    }

    public void Write(string path, string text)
    {
        path = Path.Combine(Folder, path);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    public Game Start(params string[] commands)
    {
        Player = new Player(Folder, Data, output);
        Run(commands);
        return this;
    }

    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands) Player.Run(command);
        return output.ToString();
    }

    public static GameObject Object(string name) =>
        Engine.Roots.ToArray().SelectMany(r => r.GetComponentsInChildren<Transform>(true)).First(t => t.name == name).gameObject;

    public static T Get<T>() => Engine.Roots.ToArray().SelectMany(r => r.GetComponentsInChildren<T>(true)).First();
    public static string Text(string name) => Object(name).GetComponent<TMP_Text>().text;

    public void Dispose()
    {
        try { Directory.Delete(Folder, true); }
        catch (IOException) { } // a Space log may still be being written
    }
}
