using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Links this device to the cloud save (Play Games saved games through GoogleCloudProvider).
    /// A synced device uploads its save on PersistentStorage.Save and can load the cloud copy.
    /// </summary>
    public static class CloudSaveManager
    {
        const string DeviceSyncedKey = "CloudSaveManager.deviceSynced";
        const string LastSyncKey = "CloudSaveManager.lastSync";
        const string CloudSaveKey = "PersistentStorage";

        static IStorageProvider _cloud;

        public static event Action Synced = delegate { };
        public static event Action SyncedFromCloud = delegate { };

        public static bool IsDeviceSynced
        {
            get { return PlayerPrefs.GetInt(DeviceSyncedKey, 0) == 1; }
        }

        /// <summary>
        /// Marks this device as synced, its save version standing under the cloud key (read at the next
        /// start). Keeping the local data (fromCloud false) uploads it now; after a cloud load the cloud
        /// copy is already current.
        /// </summary>
        public static void SyncThisDevice(bool fromCloud)
        {
            PlayerPrefs.SetInt(DeviceSyncedKey, 1);
            PlayerPrefs.Save();
            PersistentStorage.SetInt(SaveKeys.cloudSaveVersion, PersistentStorage.GetInt(SaveKeys.localSaveVersion));
            if (!fromCloud)
                PersistentStorage.Save(true);
            Synced();
            if (fromCloud)
                SyncedFromCloud();
        }

        /// <summary>
        /// Records when the player last chose how to sync.
        /// </summary>
        public static void SetSyncCompleted()
        {
            PlayerPrefs.SetString(LastSyncKey, DateTime.UtcNow.ToBinary().ToString());
            PlayerPrefs.Save();
        }

        static IStorageProvider Cloud
        {
            get
            {
                if (_cloud == null)
                    _cloud = new GoogleCloudProvider();
                return _cloud;
            }
        }

        internal static void Upload(Dictionary<string, string> values)
        {
            Cloud.SetString(CloudSaveKey, JsonConvert.SerializeObject(values));
            Cloud.Save();
        }

        /// <summary>
        /// Hands over the cloud copy (null when the cloud holds none) once the cloud data is in.
        /// </summary>
        internal static void Download(Action<Dictionary<string, string>> done)
        {
            var cloud = Cloud;
            if (cloud.IsDataLoaded)
            {
                done(ReadCloud(cloud));
                return;
            }
            Action onLoaded = null;
            onLoaded = () =>
            {
                cloud.OnDataLoaded -= onLoaded;
                done(ReadCloud(cloud));
            };
            cloud.OnDataLoaded += onLoaded;
        }

        static Dictionary<string, string> ReadCloud(IStorageProvider cloud)
        {
            var text = cloud.GetString(CloudSaveKey, null);
            if (string.IsNullOrEmpty(text))
                return null;
            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(text);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
