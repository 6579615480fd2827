// The start: `dotnet run --project example [-- --data DIR]`, then one command a line on standard input.
using System;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string dataDir = "save";
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--data") dataDir = args[i + 1];

            Game.Start(dataDir);
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!Game.Execute(line)) break;
        }
    }
}
