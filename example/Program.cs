// Plays the game from typed commands, one a line (see README.md).
using System;

Game.Launch();
string line;
while ((line = Console.ReadLine()) != null)
{
    Game.Do(line);
}
