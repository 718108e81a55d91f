/*
 * Starts one game from the command line and then feeds it commands. The first argument names the
 * game and the rest are passed along to it. Each input line goes to the session until the session
 * reports it has ended or input runs out.
 */
using System;
using System.Linq;

namespace Play
{
    // dotnet run --project play -- <Game> [args], then one command a line (README.md lists them).
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: dotnet run --project play -- <Game> [args]");
                return 1;
            }
            Session session;
            try
            {
                // args.Skip(1) gives an empty array when only the game name is given. An
                // ArgumentException from the constructor prints its message and exits with 1.
                session = new Session(args[0], args.Skip(1).ToArray());
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
            string line;
            // Ended is tested before reading, so no line is consumed after the session ends.
            // ReadLine returns null at end of input, which ends with 0.
            while (!session.Ended && (line = Console.ReadLine()) != null)
            {
                // Do returns false for a line it does not recognise, and the loop goes on.
                if (!session.Do(line))
                {
                    Console.WriteLine("unknown command: " + line);
                }
            }
            return 0;
        }
    }
}
