using System;
using UnityEngine;

/// <summary>
/// The host's part: builds a scene (redbean, songpyeon or parts), prints its screen, then reads
/// one command a line from standard input and prints the screen after each.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        if (args.Length == 0 || args.Length > 2 || Array.IndexOf(new[] { "redbean", "songpyeon", "parts" }, args[0]) < 0
            || (args.Length == 2 && !Enum.TryParse(args[1], out platform)))
        {
            Console.Error.WriteLine("사용법: dotnet run --project example -- redbean|songpyeon|parts [WebGLPlayer]");
            return 2;
        }
        Player player = new Player(args[0], platform);
        Console.WriteLine(player.Screen);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(player.Run(line));
        }
        return 0;
    }
}
