/*
 * Runs the game from text commands on standard input. Main starts a run with Begin, then passes
 * each line to Exec until Host.quit is set or input ends, and flushes PlayerPrefs once at the end.
 * Exec turns a command into Host input calls, waits, button clicks by object name, ad result
 * settings or printed state. Click and Show both search every live object through Host.Objects by
 * name.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The start: reads the player's input, one command a line, until the input ends or the game
    // quits. Progress is saved in the file named by PLAYERPREFS (default ./playerprefs.txt).
    public static class Program
    {
        public static void Main()
        {
            // PLAYERPREFS, when set, overrides the default file name.
            Begin(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt");
            string line;
            while (!Host.quit && (line = Console.ReadLine()) != null) Exec(line);
            PlayerPrefs.Flush();
        }

        // A new run in this process: no objects, the saved progress read from prefsFile, and the
        // Start scene loaded.
        public static void Begin(string prefsFile)
        {
            // Reset comes first and LoadScene last, so the Start scene's builder is already
            // registered when it loads.
            Host.Reset();
            PlayerPrefs.Open(prefsFile);
            Scenes.Register();
            Host.LoadScene("Start");
        }

        /// <summary>
        /// Invariant culture, so "0.5" parses the same in every locale.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        public static void Exec(string line)
        {
            // Blank lines and lines starting with # do nothing; arg is the rest rejoined with
            // single spaces, so "click  Pause  Button" gives "Pause Button".
            var a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0 || a[0].StartsWith("#")) return;
            string arg = a.Length > 1 ? string.Join(" ", a.Skip(1)) : "";
            switch (a[0])
            {
                // A tap is a press and a release at the same point; a missing coordinate throws.
                case "tap": Host.Press(F(a[1]), F(a[2])); Host.Release(F(a[1]), F(a[2])); break;
                case "press": Host.Press(F(a[1]), F(a[2])); break;
                case "move": Host.Move(F(a[1]), F(a[2])); break;
                case "release": Host.Release(F(a[1]), F(a[2])); break;
                // The word must be a KeyCode member name, with matching case.
                case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); break;
                case "wait": Host.Wait(F(a[1])); break;
                case "click": Click(arg); break;
                case "show": Show(arg); break;
                case "prefs":
                    // Keys containing arg, in ordinal order; an empty arg lists them all.
                    foreach (var kv in PlayerPrefs.All.Where(p => p.Key.Contains(arg)).OrderBy(p => p.Key, StringComparer.Ordinal))
                        Host.Print(kv.Key + " = " + kv.Value);
                    break;
                case "ad":
                    // The ad stand-in's answer from now on: ready, notready, skipped, failed, finished.
                    UnityEngine.Advertisements.Advertisement.Ready = arg != "notready";
                    if (arg == "skipped") UnityEngine.Advertisements.Advertisement.Result = UnityEngine.Advertisements.ShowResult.Skipped;
                    else if (arg == "failed") UnityEngine.Advertisements.Advertisement.Result = UnityEngine.Advertisements.ShowResult.Failed;
                    else if (arg == "finished") UnityEngine.Advertisements.Advertisement.Result = UnityEngine.Advertisements.ShowResult.Finished;
                    break;
                default: Host.Print("unknown command: " + a[0]); break;
            }
        }

        public static void Click(string name)
        {
            // The first object with exactly this name that has a Button; same-named objects
            // without one are passed over.
            var button = Host.Objects().Where(o => o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
            if (button == null) Host.Print("[click] " + name + ": no such button");
            else if (!button.interactable) Host.Print("[click] " + name + ": not interactable");
            else { Host.Print("[click] " + name); Host.Frame(button.onClick); }
        }

        static void Show(string text)
        {
            foreach (var o in Host.Objects().Where(o => o.name.Contains(text)))
            {
                string s = o.name + " " + o.transform.position;
                var r = o.GetComponent<SpriteRenderer>();
                if (r != null) s += " sprite=" + (r.sprite == null ? "none" : r.sprite.name) + (r.enabled ? "" : " (hidden)");
                var an = o.GetComponent<Animator>();
                // The animator state is added only when it is not empty.
                if (an != null && an.state != "") s += " anim=" + an.state;
                var b = o.GetComponent<Button>();
                if (b != null) s += " interactable=" + b.interactable.ToString().ToLowerInvariant();
                Host.Print(s);
            }
        }
    }
}
