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
            // Further arguments key=value change the config that conf/get/lywy serves (e.g. needVersions=100).
            for (int i = 1; i < args.Length; i++)
            {
                string[] kv = args[i].Split('=', 2);
                server.Config[kv[0]] = kv.Length > 1 ? kv[1] : "";
            }
            server.Start();
            Console.WriteLine("[GameServer] listening on port " + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
