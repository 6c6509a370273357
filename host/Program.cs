// The start: does the engine's part for a scene of the game, `dotnet run --project host -- SCENE [SCRIPT]`.
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !Scenes.All.ContainsKey(args[0]))
            {
                Console.Error.WriteLine("usage: dotnet run --project host -- SCENE [SCRIPT]");
                Console.Error.WriteLine("scenes: " + string.Join(", ", Scenes.All.Keys));
                return 2;
            }
            string script = args.Length > 1 ? File.ReadAllText(args[1]) : "";
            Runner.Run(args[0], script);
            return 0;
        }
    }
}
