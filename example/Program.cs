using System;
using System.IO;
using UnityEngine;

// Starts the game in a data folder (default: data/ beside the program) and reads one command a
// line from standard input until quit or the end of the input.
string data = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data");
Host.Setup(data);
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    if (!Host.Execute(line)) break;
}
if (!Engine.HasQuit) Engine.Quit();
