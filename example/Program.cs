using System;
using System.IO;

/// <summary>
/// The start: loads Title (or the scene named first on the command line) and runs the commands read
/// from standard input, one a line. The data folder is GAME_DATA, or ./data.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "Title";
        string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
        if (Array.IndexOf(new[] { "Title", "Opening", "Play", "Ending" }, scene) < 0)
        {
            Console.Error.WriteLine("no scene '" + scene + "': Title, Opening, Play or Ending");
            return 2;
        }
        Scenes.AdDebug = Environment.GetEnvironmentVariable("AD_DEBUG") == "1";
        using (var host = new Host(data, scene, Console.Out))
        {
            Console.WriteLine("scene " + scene + " loaded; commands: click, type, slide, select, touch, wait, screen, pause, resume, quit");
            string line;
            while (!host.Quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                host.Run(line);
            }
        }
        return 0;
    }
}
