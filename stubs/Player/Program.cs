// The player program: dotnet run --project stubs/Player -- [Scene] [--data <folder>]. Reads input lines from standard input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using StandIn;

static class Program
{
    static int Main(string[] args)
    {
        string scene = "GameLaunch", data = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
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
}
