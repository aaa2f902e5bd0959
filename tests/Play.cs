using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the example in this process, driven by the player's commands; what the game printed
// is kept for the assertions.
public sealed class Play : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    int mark;

    public Play(params string[] savedPrefs)
    {
        File.WriteAllLines(prefs, savedPrefs);
        Host.Out = output;
        Example.Program.Begin(prefs);
    }

    // Runs the commands; returns what they printed.
    public string Do(params string[] commands)
    {
        mark = output.GetStringBuilder().Length;
        foreach (var c in commands) Example.Program.Exec(c);
        return output.ToString().Substring(mark);
    }

    public string All { get { return output.ToString(); } }

    public static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

    public void Dispose()
    {
        Host.Out = Console.Out;
        File.Delete(prefs);
    }
}
