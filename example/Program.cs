using System;

/// <summary>
/// Starts the game in the console: one typed command a line, one status line after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var host = new Host(args);
        string line;
        while (!host.Ended && (line = Console.ReadLine()) != null)
        {
            string reply = host.Run(line);
            if (reply != null)
            {
                Console.WriteLine(reply);
            }
        }
        host.Quit();
    }
}
