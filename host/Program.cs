// The start: boots the game as the Unity player would (GameHost.Boot), then answers typed lines.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        var settings = HostSettings.Read(Path.Combine(AppContext.BaseDirectory, "settings.json"));
        if (settings.startServer)
        {
            GameHost.StartServer(settings.serverPort);
            GameHost.Server.MatchLength = TimeSpan.FromMinutes(settings.matchMinutes);
        }
        else
        {
            Zalvevex.Http.RequestRunner.BaseUrl = "http://127.0.0.1:" + settings.serverPort + "/";
        }
        try
        {
            GameHost.Boot(settings);
            Console.WriteLine(GameHost.Describe());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line == "quit")
                {
                    break;
                }
                Console.WriteLine("> " + line);
                Console.WriteLine(GameHost.Command(line));
                // The game's own Application.Quit (the exit dialog's yes, the update popup) ends the program.
                if (UnityEngine.Engine.QuitRequested)
                {
                    break;
                }
            }
            GameHost.Quit();
        }
        finally
        {
            GameHost.StopServer();
        }
        return 0;
    }
}
