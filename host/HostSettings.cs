// The stand-ins' settings, read from host/settings.json (tests make their own).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

public class HostSettings
{
    public string dataFolder = "PersistentData";      // behind PlayerPrefs and the saved games
    public int serverPort = GameServer.GameServerStandIn.DefaultPort; // the game server stand-in, on 127.0.0.1
    public string remoteSettingsFile = "remote-settings.json";
    public string localUserId = "local-user";         // the user that sign-in answers for
    public string localUserName = "Local Player";
    public int maxBootFrames = 3000;
    public string version = "1.4.0";                  // the application's (Application.version): not below the save migrations' 1.3.28
    public List<string> friendIds = new List<string>();   // the local user's Facebook friends
    public double matchMinutes = 1440;                  // a team match's length on the server stand-in
    public bool startServer = true;                     // false: no server stand-in (the game runs offline)
    public Device device = new Device();                // the device the game runs on
    public string storePricesFile = "store-prices.json"; // the store's price of each product

    public class Device
    {
        public string model = "Stand-in Device";
        public string operatingSystem = "Android OS 9 / API-28";
        public UnityEngine.RuntimePlatform platform = UnityEngine.RuntimePlatform.Android;
        public int processorCount = 4;
        public int processorFrequency = 2000;         // MHz
        public int systemMemorySize = 4096;           // MB
        public int screenWidth = 1080;
        public int screenHeight = 1920;
        public string deviceId = "00000000-0000-0000-0000-000000000001";   // SystemInfo.deviceUniqueIdentifier: the login's token (one user on the server)
    }

    public static HostSettings Read(string path)
    {
        var settings = File.Exists(path) ? JsonConvert.DeserializeObject<HostSettings>(File.ReadAllText(path)) : new HostSettings();
        var dir = Path.GetDirectoryName(Path.GetFullPath(path));
        settings.dataFolder = Path.Combine(dir, settings.dataFolder);
        settings.remoteSettingsFile = Path.Combine(dir, settings.remoteSettingsFile);
        settings.storePricesFile = Path.Combine(dir, settings.storePricesFile);
        return settings;
    }
}
