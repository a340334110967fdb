// The host's part of the program: what Unity does for the game and no more.
using System;

namespace Start
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("start");
            return 0;
        }
    }
}
