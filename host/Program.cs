using System;

/// <summary>
/// The start: loads the Splash scene, then reads one command a line until its end, "quit", or the
/// game quits. Usage: Host [prefs-file] (default prefs.txt).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Phone.Boot(args.Length > 0 ? args[0] : "prefs.txt", Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && Phone.Run(line))
        {
        }
    }
}
