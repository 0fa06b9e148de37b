// The start: boots the game ("loading", then "gamePlay") and runs the typed commands read from
// standard input, one a line, until quit or the end of input (which quits too).
using System;

namespace Host
{
    static class Program
    {
        static void Main()
        {
            StubServers.Start();
            var game = new Game();
            game.Boot();
            string line;
            while (!game.Quit && (line = Console.ReadLine()) != null)
                Console.Write(game.Run(line));
            if (!game.Quit) game.Run("quit");
        }
    }
}
