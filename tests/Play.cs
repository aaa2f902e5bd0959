using System;
using System.Collections.Generic;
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

    // The chapter map on saved progress: chapters before finalChapter fully cleared and unlocked,
    // its stages up to finalStage reached.
    public static Play Map(int finalChapter, int finalStage, params string[] more)
    {
        var p = new List<string> { "FirstStart\t1", "SkipTime\t5/30/2000 12:03:14 PM", "BgmVolume\t1", "EftVolume\t1",
            "CurrentChapter\t" + finalChapter, "FinalChapter\t" + finalChapter, "FinalStage\t" + finalStage };
        for (int c = 1; c <= finalChapter; c++)
        {
            p.Add("ChapterOn" + c + "\t1");
            for (int s = 1; s <= (c < finalChapter ? 10 : finalStage); s++) p.Add("Chapter" + c + "St" + s + "\t1");
        }
        p.AddRange(more);
        var play = new Play(p.ToArray());
        play.Do("click StartButton", "wait 0.1");
        return play;
    }

    // The Game scene on a stage, opened from the map by a tap on the stage's button.
    public static Play Stage(int chapter, int stage, params string[] more)
    {
        var play = Map(chapter, stage, more);
        var button = Find<MainUIManager>("MainManager").buttonSet[chapter - 1].GetComponent<ButtonManager>().Btn[stage - 1];
        var at = button.transform.position;
        play.Do(FormattableString.Invariant($"tap {at.x} {at.y}"), "wait 1.5");
        return play;
    }

    // The same, with the stage's tutorial closed.
    public static Play Game(int chapter, int stage, params string[] more)
    {
        var play = Stage(chapter, stage, more);
        if (GameObject.Find("TutorialCloseButton") != null) play.Do("click TutorialCloseButton");
        return play;
    }

    // A drag through board points, given as x z pairs.
    public string Draw(params int[] xz)
    {
        var commands = new List<string> { $"press {xz[0]} {xz[1]}" };
        for (int i = 2; i < xz.Length; i += 2) commands.Add($"move {xz[i]} {xz[i + 1]}");
        commands.Add($"release {xz[xz.Length - 2]} {xz[xz.Length - 1]}");
        return Do(commands.ToArray());
    }

    public static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

    public void Dispose()
    {
        Host.Out = Console.Out;
        File.Delete(prefs);
    }
}
