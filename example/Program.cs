// The start's console: boots the game and reads one command a line until `quit` or end of input.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Launcher.Boot();
            Console.Out.Flush();
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Console.Write(Launcher.Exec(line));
                if (line.Trim() == "quit") break;
            }
            return 0;
        }
    }
}
