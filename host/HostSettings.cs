// The stand-ins' settings, read from host/settings.json (tests make their own).
using System.IO;
using Newtonsoft.Json;

public class HostSettings
{
    public string dataFolder = "PersistentData";      // behind PlayerPrefs and the saved games
    public int serverPort = 5055;                     // the game server stand-in, on 127.0.0.1
    public string remoteSettingsFile = "remote-settings.json";
    public string localUserId = "local-user";         // the user that sign-in answers for
    public string localUserName = "Local Player";
    public int maxBootFrames = 3000;
    public string version = "1.4.0";                  // the application's (Application.version): not below the save migrations' 1.3.28

    public static HostSettings Read(string path)
    {
        var settings = File.Exists(path) ? JsonConvert.DeserializeObject<HostSettings>(File.ReadAllText(path)) : new HostSettings();
        var dir = Path.GetDirectoryName(Path.GetFullPath(path));
        settings.dataFolder = Path.Combine(dir, settings.dataFolder);
        settings.remoteSettingsFile = Path.Combine(dir, settings.remoteSettingsFile);
        return settings;
    }
}
