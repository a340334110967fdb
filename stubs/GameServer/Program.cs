// Stand-in for the game server, the login web service and the patch server: plain, on 127.0.0.1 only.
using System;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("game server stand-in");
            return 0;
        }
    }
}
