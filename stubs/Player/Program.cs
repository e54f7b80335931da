// The player program: dotnet run --project stubs/Player -- [Scene] [--data <folder>] [--speed N]. Reads input lines from standard input.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using StandIn;

static class Program
{
    static int Main(string[] args)
    {
        string scene = "LobbyScene", data = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--speed" && i + 1 < args.Length) Player.Pace = 1 / double.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
            else scene = args[i];
        }
        System.Reflection.Assembly.Load("Game");
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) lines.Add(l);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        Player.Commands["lua"] = Lua;
        Player.Start(scene, data);
        while (!Player.QuitRequested)
        {
            if (lines.TryTake(out var line))
            {
                try
                {
                    var output = Player.Execute(line);
                    if (output != null) Console.Write(output);
                }
                catch (Exception e) { Console.WriteLine("! " + e.Message); }
                continue;
            }
            if (lines.IsCompleted) break;
            Player.Frame();
        }
        return 0;
    }

    /// <summary>The host app's call into the game's Lua: runs the chunk in XLuaManager's env, prints what it returns or its error.</summary>
    static string Lua(string chunk)
    {
        try
        {
            var results = MonoSingleton<XLuaManager>.Instance.luaEnv.DoString(chunk, "lua");
            if (results == null || results.Length == 0) return null;
            return string.Join("\t", results.Select(r => r == null ? "nil" : r is bool b ? (b ? "true" : "false") : Convert.ToString(r, CultureInfo.InvariantCulture))) + "\n";
        }
        catch (Exception e)
        {
            return "! " + e.Message + (e.InnerException != null ? ": " + e.InnerException.Message : "") + "\n";
        }
    }
}
