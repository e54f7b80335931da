// Stand-in for the game server's launcher: dotnet run --project stubs/GameServer -- <port> [--speed N] [--http <port>].
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 21512, http = -1;
            double speed = 1;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--speed" && i + 1 < args.Length) speed = double.Parse(args[++i], CultureInfo.InvariantCulture);
                else if (args[i] == "--http" && i + 1 < args.Length) http = int.Parse(args[++i]);
                else port = int.Parse(args[i]);
            }
            var server = new Server(port, speed, http);
            server.Start();
            var done = new ManualResetEventSlim();
            using var onInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; done.Set(); });
            using var onTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); });
            done.Wait();
            server.Stop();
            return 0;
        }
    }
}
