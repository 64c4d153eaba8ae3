// Starts the game server stand-in: dotnet run --project stubs/GameServer [-- httpPort tcpPort stateFile]
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int httpPort = args.Length > 0 ? int.Parse(args[0]) : 7000;
            int tcpPort = args.Length > 1 ? int.Parse(args[1]) : 8011;
            string statePath = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "PlayerState.json");
            using (var server = new Server(PlayerState.Load(statePath), httpPort, tcpPort))
            {
                server.Start();
                Console.WriteLine("game server stand-in: http://127.0.0.1:" + httpPort + "/ and tcp 127.0.0.1:" + tcpPort);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
