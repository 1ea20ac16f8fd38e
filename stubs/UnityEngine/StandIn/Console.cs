// Part of the stand-in for the engine (see shared/ENGINE.md): the console that stands in for the screen and
// the devices. One command a line; '#' starts a comment; each command prints what it did or why it could not.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine.StandIn
{
    internal static class StandInConsole
    {
        internal static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                int hash = line.IndexOf('#');
                if (hash >= 0) line = line.Substring(0, hash);
                line = line.Trim();
                if (line.Length == 0) continue;
                if (!Execute(line, output)) break;
                output.Flush();
            }
            output.Flush();
        }

        // False when the command ends the run.
        private static bool Execute(string line, TextWriter output)
        {
            List<string> words = Split(line);
            string command = words[0].ToLowerInvariant();
            string rest = words.Count > 1 ? Unquote(line.Substring(line.IndexOf(words[0], StringComparison.Ordinal) + words[0].Length).Trim()) : "";
            switch (command)
            {
                case "quit":
                    output.WriteLine("quit");
                    return false;

                case "frames":
                    if (words.Count != 2 || !int.TryParse(words[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) || n < 0)
                    { output.WriteLine("usage: frames N (N a whole number, 0 or more)"); break; }
                    Engine.RunFrames(n);
                    output.WriteLine(string.Format(CultureInfo.InvariantCulture, "ran {0} frame{1}; time {2:0.00}", n, n == 1 ? "" : "s", Time.time));
                    break;

                case "key":
                    if (words.Count != 3 || (words[2] != "down" && words[2] != "up")) { output.WriteLine("usage: key KEY down|up"); break; }
                    if (!Enum.TryParse(words[1], true, out KeyCode key) || !Enum.IsDefined(typeof(KeyCode), key) || char.IsDigit(words[1][0]))
                    { output.WriteLine("unknown key " + words[1]); break; }
                    Engine.SetKey(key, words[2] == "down");
                    output.WriteLine("key " + key + " " + (words[2] == "down" ? "held" : "released"));
                    break;

                case "click":
                case "press":
                case "release":
                {
                    if (rest.Length == 0) { output.WriteLine("usage: " + command + " PATH"); break; }
                    GameObject go = Engine.Find(rest);
                    if (go == null) { output.WriteLine("no object " + rest); break; }
                    if (!go.activeInHierarchy) { output.WriteLine(rest + " is not active"); break; }
                    int count = Engine.Pointer(rest, command == "click" ? "click" : command == "press" ? "down" : "up") ?? 0;
                    string what = command == "click" ? "clicked" : command == "press" ? "pressed" : "released";
                    output.WriteLine(count == 0
                        ? "nothing on " + Engine.PathOf(go) + " takes a pointer " + (command == "click" ? "click" : command == "press" ? "down" : "up")
                        : what + " " + Engine.PathOf(go) + (command == "click" && go.GetComponent<UnityEngine.UI.Button>() is UnityEngine.UI.Button b && !b.interactable ? " (its button is not interactable)" : ""));
                    break;
                }

                case "send":
                    if (words.Count < 3 || words.Count > 4) { output.WriteLine("usage: send PATH MESSAGE [OTHER]"); break; }
                    if (Engine.SendCore(words[1], words[2], words.Count == 4 ? words[3] : null, out string why))
                        output.WriteLine("sent " + words[2] + " to " + words[1] + (words.Count == 4 ? " from " + words[3] : ""));
                    else
                        output.WriteLine("not sent: " + why);
                    break;

                case "load":
                    if (rest.Length == 0) { output.WriteLine("usage: load SCENE"); break; }
                    if (!Engine.HasScene(rest)) { output.WriteLine("unknown scene " + rest); break; }
                    Engine.LoadScene(rest);
                    output.WriteLine("loaded " + rest);
                    break;

                case "show":
                    output.WriteLine(Engine.Show());
                    break;

                case "where":
                    if (rest.Length == 0) { output.WriteLine("usage: where PATH"); break; }
                    output.WriteLine(Engine.Where(rest));
                    break;

                default:
                    output.WriteLine("unknown command " + words[0] + " (frames, key, click, press, release, send, load, show, where, quit)");
                    break;
            }
            return true;
        }

        // Words separated by spaces; "double quotes" keep spaces inside a word.
        private static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
                if (i >= line.Length) break;
                if (line[i] == '"')
                {
                    int end = line.IndexOf('"', i + 1);
                    if (end < 0) end = line.Length;
                    words.Add(line.Substring(i + 1, end - i - 1));
                    i = end + 1;
                }
                else
                {
                    int start = i;
                    while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
                    words.Add(line.Substring(start, i - start));
                }
            }
            return words;
        }

        private static string Unquote(string s)
        {
            return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
        }
    }
}
