using System;
using UnityEngine;

namespace Host
{
    /// <summary>Launches the game and takes typed commands from standard input until quit or the end of input.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Launcher.Boot();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                Commands.Run(line);
            }
            if (!Engine.QuitRequested) Application.Quit();
            return 0;
        }
    }
}
