/*
 * Keeps a chosen set of Unity PlayerPrefs keys in step with a cloud key-value store reached
 * through one static IStorageProvider. Callers register int, float and string keys, then call
 * Synchronize; if the cloud data has not loaded yet, it subscribes once to the provider's
 * OnDataLoaded event and syncs from there. The sync compares the device id saved in the cloud with
 * this device's own id: a match, or no saved id, pushes every registered local value up, while a
 * different id opens a chain of modal windows in which the player picks local or cloud data. Every
 * transfer ends by stamping this device's name and id into the cloud and saving both stores. The
 * remaining public members pass straight through to the cloud provider.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zalvevex.Common.GUI;
using UnityEngine;

namespace Zalvevex.Common
{
    public class CloudPrefs
    {
        /// <summary>
        /// Key name that IsCloudEmpty checks for in the provider.
        /// </summary>
        public const string LAST_SYNC = "__cloudSyncDate";
        public const string SYNC_DEVICE = "__cloudSyncDevice";
        public const string SYNC_DEVICE_ID = "__cloudSyncDeviceId";

        /// <summary>
        /// One provider shared by every static member; all cloud reads and writes below go through
        /// it, mostly via CloudStorageProvider.
        /// </summary>
        private static IStorageProvider storageProvider = new GoogleCloudProvider();
        /// <summary>
        /// Stands in whenever a Register call is given no merger.
        /// </summary>
        private static DefaultMerger defaultMerger = new DefaultMerger();

        /// <summary>
        /// Set once the load handler is attached, so repeated Synchronize calls before the data
        /// loads do not add OnCloudDataLoaded to the event twice.
        /// </summary>
        private static bool _onDataRegistered = false;
        /// <summary>
        /// Registered keys grouped by value type, which decides the PlayerPrefs and provider getter
        /// and setter used for each key when values are copied.
        /// </summary>
        private static Dictionary<string, IMerger> _stringKeys = new Dictionary<string, IMerger>();
        private static Dictionary<string, IMerger> _intKeys = new Dictionary<string, IMerger>();
        private static Dictionary<string, IMerger> _floatKeys = new Dictionary<string, IMerger>();

        #region Register keys

        /// <summary>
        /// Registering the same key again replaces its merger; a key registered under two types is
        /// copied once per type.
        /// </summary>
        public static void RegisterString(string key, IMerger merger = null)
        {
            if (merger == null)
                merger = defaultMerger;
            _stringKeys[key] = merger;
        }

        public static void RegisterInt(string key, IMerger merger = null)
        {
            if (merger == null)
                merger = defaultMerger;
            _intKeys[key] = merger;
        }

        public static void RegisterFloat(string key, IMerger merger = null)
        {
            if (merger == null)
                merger = defaultMerger;
            _floatKeys[key] = merger;
        }

        #endregion

        /// <summary>
        /// When the data is not loaded yet, this only subscribes and returns, and the actual sync
        /// then runs in OnCloudDataLoaded.
        /// </summary>
        public static void Synchronize()
        {
            if (!CloudStorageProvider.IsDataLoaded)
            {
                if (!_onDataRegistered)
                {
                    CloudStorageProvider.OnDataLoaded += OnCloudDataLoaded;
                    _onDataRegistered = true;
                }

                return;
            }

            ProcessSynchronize();
        }

        /// <summary>
        /// Syncs, raises OnCloudSync, then detaches itself so it runs once per subscription.
        /// </summary>
        protected static void OnCloudDataLoaded()
        {
            ProcessSynchronize();
            OnCloudSync();
            CloudStorageProvider.OnDataLoaded -= OnCloudDataLoaded;
        }

        //this method synchronizes local storage with cloud storage
        protected static void ProcessSynchronize()
        {
            ResolveConflicts();
        }


        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check when nobody has
        /// subscribed.
        /// </summary>
        public static event System.Action OnCloudSync = () => { };

        /// <summary>
        /// Reading DeviceId creates a local id if none exists. Examples: the cloud id equals this
        /// device's id, so this device made the last save and values are uploaded; the cloud has no
        /// id, as on a first sync, so values are uploaded; any other id opens the conflict popup.
        /// </summary>
        public static void ResolveConflicts()
        {
            //if last modified device is the same or we have no device save, we should copy all data from local to cloud
            if (CloudStorageProvider.GetString(SYNC_DEVICE_ID) == DeviceId ||
                !CloudStorageProvider.HasKey(SYNC_DEVICE_ID))
            {
                UploadLocalState();
            }
            else
            {
                ShowConflictPopup();
            }
        }


        /// <summary>
        /// Shows which device saved last and when; the local button leads to ShowLocalWarning and
        /// the cloud button to ShowCloudWarning, so no data is copied from this window.
        /// </summary>
        protected static void ShowConflictPopup()
        {
            var mwp = new ModalWindowParams();
            mwp.Content = string.Format(LocalizationManager.GetLocalizedText("CloudSyncConflict_msg"), LastSyncDevice,
                LastSyncDate);
            mwp.Header = LocalizationManager.GetLocalizedText("CloudSyncConflict_header");
            ModalManager.PushWindow()
                .Show(mwp, new ButtonSetUp(LocalizationManager.GetLocalizedText("CloudSyncConflict_btn_local"),
                    ShowLocalWarning, null), new ButtonSetUp(LocalizationManager.GetLocalizedText("CloudSyncConflict_btn_cloud"),
                    ShowCloudWarning, null));
        }

        /// <summary>
        /// Confirmation before overwriting the cloud: Ok uploads, and Cancel reopens the conflict
        /// popup, so the player can go back and forth until choosing.
        /// </summary>
        protected static void ShowLocalWarning()
        {
            var mwp = new ModalWindowParams();
            mwp.Content = string.Format(LocalizationManager.GetLocalizedText("CloudSyncConflict_local_warning"),
                LastSyncDevice, LastSyncDate);
            mwp.Header = LocalizationManager.GetLocalizedText("CloudSyncConflict_warning_hdr");
            ModalManager.PushWindow()
                .Show(mwp, new ButtonSetUp(LocalizationManager.GetLocalizedText("Ok"), UploadLocalState, null),
                    new ButtonSetUp(LocalizationManager.GetLocalizedText("Cancel"), ShowConflictPopup, null));
        }

        /// <summary>
        /// Confirmation before overwriting local data: Ok downloads, and Cancel returns to the
        /// conflict popup.
        /// </summary>
        protected static void ShowCloudWarning()
        {
            var mwp = new ModalWindowParams();
            mwp.Content = string.Format(LocalizationManager.GetLocalizedText("CloudSyncConflict_cloud_warning"),
                LastSyncDevice, LastSyncDate);
            mwp.Header = LocalizationManager.GetLocalizedText("CloudSyncConflict_warning_hdr");
            ModalManager.PushWindow()
                .Show(mwp, new ButtonSetUp(LocalizationManager.GetLocalizedText("Ok"), DownloadRemoteState, null),
                    new ButtonSetUp(LocalizationManager.GetLocalizedText("Cancel"), ShowConflictPopup, null));
        }

        /// <summary>
        /// A key missing from PlayerPrefs is read as the PlayerPrefs default (0, 0f or an empty
        /// string) and written to the cloud as that value. Unlike DownloadRemoteState, this method
        /// does not raise OnCloudSync.
        /// </summary>
        protected static void UploadLocalState()
        {
            //update values
            foreach (string key in _intKeys.Keys)
            {
                int value = UnityEngine.PlayerPrefs.GetInt(key);
                CloudStorageProvider.SetInt(key, value);
            }

            foreach (string key in _floatKeys.Keys)
            {
                float value = UnityEngine.PlayerPrefs.GetFloat(key);
                CloudStorageProvider.SetFloat(key, value);
            }

            foreach (string key in _stringKeys.Keys)
            {
                string value = UnityEngine.PlayerPrefs.GetString(key);
                CloudStorageProvider.SetString(key, value);
            }

            Save();
        }


        /// <summary>
        /// Cloud values overwrite PlayerPrefs, and Save then stamps this device as the last saver,
        /// so the next ResolveConflicts here uploads without asking. OnCloudSync is raised because
        /// the local values have just changed.
        /// </summary>
        protected static void DownloadRemoteState()
        {
            //update values
            foreach (string key in _intKeys.Keys)
            {
                int value = CloudStorageProvider.GetInt(key);
                UnityEngine.PlayerPrefs.SetInt(key, value);
            }

            foreach (string key in _floatKeys.Keys)
            {
                float value = CloudStorageProvider.GetFloat(key);
                UnityEngine.PlayerPrefs.SetFloat(key, value);
            }

            foreach (string key in _stringKeys.Keys)
            {
                string value = CloudStorageProvider.GetString(key);
                UnityEngine.PlayerPrefs.SetString(key, value);
            }

            Save();
            OnCloudSync();
        }


        //The next step is to store the device name with the last saved cloud data.
        //We then will have this info available to your game to deal with player switching devices.
        protected static void Save()
        {
            // The name and id are set before the provider's Save so they are written together with
            // the copied values; PlayerPrefs.Save also writes out a DeviceId that was only just
            // generated.
            CloudStorageProvider.SetString(SYNC_DEVICE, SystemInfo.deviceName);
            CloudStorageProvider.SetString(SYNC_DEVICE_ID, DeviceId);
            CloudStorageProvider.Save();
            UnityEngine.PlayerPrefs.Save();
        }

        protected static void LogForDebug(string key, object local, object remote, object returnValue, IMerger merger)
        {
            // The summary is assembled only in development builds.
            if (UnityEngine.Debug.isDebugBuild)
            {
                var sb = new StringBuilder();
                sb.Append("Syncing key: " + key + "\r\n");
                sb.Append("Local value: " + local + "\r\n");
                sb.Append("Remote value: " + remote + "\r\n");
                sb.Append("Merger used: " + merger.GetType().ToString() + "\r\n");
                sb.Append("Return value: " + returnValue);
            }
        }

        #region Additional functions for UI


        public static bool IsCloudEmpty
        {
            // True when the provider holds no LAST_SYNC key.
            get { return !storageProvider.HasKey(LAST_SYNC); }
        }

        public static string LastSyncDevice
        {
            get { return storageProvider.GetString(SYNC_DEVICE); }
        }


        public static string DeviceId
        {
            get
            {
                if (!UnityEngine.PlayerPrefs.HasKey(SYNC_DEVICE_ID))
                {
                    // A random GUID is created on first read and kept in PlayerPrefs under the
                    // same key name the cloud uses, so later reads return the same id; it is
                    // written to disk when PlayerPrefs is saved, as Save does.
                    UnityEngine.PlayerPrefs.SetString(SYNC_DEVICE_ID, Guid.NewGuid().ToString());
                }
                return UnityEngine.PlayerPrefs.GetString(SYNC_DEVICE_ID);
            }
        }

        public static DateTime LastSyncDate
        {
            // SyncDate is read from GoogleCloudProvider's static member rather than from
            // storageProvider, and is treated as an OLE Automation date number.
            get { return DateTime.FromOADate(GoogleCloudProvider.SyncDate); }
        }

        #endregion


        #region Wrappers

        /// <summary>
        /// Single point of access that the sync code and the wrappers share.
        /// </summary>
        protected static IStorageProvider CloudStorageProvider
        {
            get { return storageProvider; }
        }

        public static void DeleteAll()
        {
            CloudStorageProvider.DeleteAll();
        }

        public static void DeleteKey(string key)
        {
            CloudStorageProvider.DeleteKey(key);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            // These wrappers touch only the cloud store, never PlayerPrefs; in the code shown, the
            // provider's Save is called only from Save during a sync.
            return CloudStorageProvider.GetFloat(key, defaultValue);
        }
		public static float GetFloat(string key)
        {
            return CloudStorageProvider.GetFloat(key);
        }
		public static int GetInt(string key, int defaultValue)
        {
            return CloudStorageProvider.GetInt(key, defaultValue);
        }
		public static int GetInt(string key)
        {
            return CloudStorageProvider.GetInt(key);
        }
		public static string GetString(string key, string defaultValue)
        {
            return CloudStorageProvider.GetString(key, defaultValue);
        }

        public static string GetString(string key)
        {
            return CloudStorageProvider.GetString(key);
        }

        public static bool HasKey(string key)
        {
            return CloudStorageProvider.HasKey(key);
        }

        public static void SetFloat(string key, float value)
        {
            CloudStorageProvider.SetFloat(key, value);
        }

        public static void SetInt(string key, int value)
        {
            CloudStorageProvider.SetInt(key, value);
        }

        public static void SetString(string key, string value)
        {
            CloudStorageProvider.SetString(key, value);
        }

        #endregion

        #region Platfrom related functions

        public string GetDeviceString()
        {
            // An instance method, unlike the rest of the class; it returns the hardware model, not
            // the device name stored under SYNC_DEVICE.
            return SystemInfo.deviceModel;
        }

        #endregion


    }
}
