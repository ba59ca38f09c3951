// The host's part: sets the map variables, runs the script and prints what it asked the engine for.
using System;

RandomMap.VariableSet("mapSize", args.Length > 0 ? args[0] : "Standard");
RandomMap.VariableSet("playerLevel", args.Length > 1 ? args[1] : "20");

new RMScript().Main();

foreach (string line in RandomMap.Log)
{
    Console.WriteLine(line);
}
