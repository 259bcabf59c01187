using System;

/// <summary>
/// Starts the game at scene 0 and plays it from commands on standard input, one a line, until the
/// input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = Host.Start();
        string line;
        while (!host.hasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine(host.Do(line));
            }
        }
    }
}
