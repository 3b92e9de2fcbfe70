// Stands in for the game's server (and the outside time services and ad attribution callbacks) on this machine.
using System;
using System.Threading;

namespace GameServerStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 15003;
            GameServer server = new GameServer(port);
            server.Start();
            Console.WriteLine("[GameServer] listening on port " + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
