// The start: does the engine host's part. Loads the first scene, runs frames paced to real time and
// reads commands from standard input, one a line:
//   tap PATH, type PATH TEXT, wait SECONDS, show, quit (also at end of input).
// The first argument is the game server's address (default http://127.0.0.1:5050/).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerData.Server_Url = args.Length > 0 ? args[0] : "http://127.0.0.1:5050/";
        Host.DataFolder = "save";
        Host.Quiet = true;
        Scenes.Register();
        Host.LoadScene(0);
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.Add("quit");
        }) { IsBackground = true }.Start();
        while (true)
        {
            if (lines.TryTake(out string line) && !Do(line.Trim())) return;
            Scenes.Run(Host.Step, true);
        }
    }

    static bool Do(string line)
    {
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string answer = null;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "": break;
            case "quit": return false;
            case "wait": Scenes.Run(float.Parse(words[1], CultureInfo.InvariantCulture), true); break;
            case "tap": answer = Scenes.Tap(words[1]); break;
            case "type": answer = Scenes.Type(words[1], words.Length > 2 ? words[2] : ""); break;
            case "show": Console.Write(Scenes.Show()); break;
            default: answer = "unknown command: " + line; break;
        }
        if (answer != null) Console.WriteLine(answer);
        return true;
    }
}
