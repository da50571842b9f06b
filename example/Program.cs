using System;

/// <summary>
/// Starts the game and passes on the player's actions from standard input, printing the state
/// after each one; it ends at the end of the input or when the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        Console.WriteLine(Host.Status());
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Host.Act(line);
            Console.WriteLine(Host.Status());
        }
    }
}
