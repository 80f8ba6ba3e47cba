// Stands in for the game's server: the console start of the server stand-in.
using System;
using System.IO;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        /// <summary>Port from args[0] (default GameConst.Port); runs until killed or stdin closes (stdin /dev/null: until killed).</summary>
        public static int Main(string[] args)
        {
            int port = GameConst.Port;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: Server [port]");
                return 2;
            }
            GameServer server = new GameServer(port);
            server.Log = line => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
            server.Start();
            Console.WriteLine("game server stand-in listening on 127.0.0.1:" + server.Port);
            if (StdinIsDevNull())
            {
                // Started in the background (stdin is /dev/null): nothing to watch, run until killed.
                Thread.Sleep(Timeout.Infinite);
            }
            while (Console.In.ReadLine() != null)
            {
            }
            server.Stop();
            return 0;
        }

        private static bool StdinIsDevNull()
        {
            try { return Console.IsInputRedirected && new FileInfo("/proc/self/fd/0").LinkTarget == "/dev/null"; }
            catch (Exception) { return false; }
        }
    }
}
