using System;

namespace Example
{
    // The host: starts the game at build index 0 and plays the typed commands, one per line.
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = null, mic = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--mic") mic = args[++i];
            }
            Host.Start(data, mic);
            string line;
            while (!UnityEngine.Player.quit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line);
                Console.Write(Host.Run(line));
            }
        }
    }
}
