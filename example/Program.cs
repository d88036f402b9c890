// The start: does the host's part for the game. It loads the main menu, then runs each command
// read from standard input, one a line, until its end (the commands are listed in README.md).
using System;

public static class Program
{
    public static void Main()
    {
        Commands.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
