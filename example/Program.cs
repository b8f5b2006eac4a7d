// Plays the level from typed commands, one a line, printing a status line after each.
using System;

Level.Load();
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Level.Run(line));
}
