// Stand-in for the game's server: the console entry. Listens on http://127.0.0.1:PORT/ with PORT
// from the first argument, else GAME_SERVER_PORT, else 8080, and runs until killed.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string text = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            int port = 8080;
            if (!string.IsNullOrEmpty(text) && (!int.TryParse(text, out port) || port < 0 || port > 65535)) {
                Console.Error.WriteLine("GameServer: not a port: " + text);
                return 2;
            }
            var server = GameServerHost.Start(port);
            server.Verbose = true;
            Console.WriteLine("GameServer listening on " + server.BaseUrl);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
