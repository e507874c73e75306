/*
 * Keeps int, float and string settings in memory and mirrors them to a Google Play Games saved
 * game as one UTF-8 JSON document. Once the player is authenticated, the saved game is opened for
 * reading, and the read replaces the in-memory dictionaries and raises OnDataLoaded. Save stamps
 * the sync date and device and, if authenticated, opens the saved game again so that
 * SavedGameOpened can commit the serialized dictionaries. The _isSaving and _isLoading flags
 * record which request an open belongs to. A PlayerPrefs marker decides whether the first load is
 * preceded by a fetch of all saved games.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

using MiniJSON;

namespace Zalvevex.Common {
 public class GoogleCloudProvider : IStorageProvider {

		public event System.Action OnDataLoaded;

		/// <summary>
		/// Top-level keys of the JSON document written by SaveData and read back by ResolveData.
		/// </summary>
		static string INTS = "ints";
		static string FLOATS = "floats";
		static string STRINGS = "strings";
		static string CLOUD_DATA = "clouddata";
		static string SYNC_INFO = "syncinfo";

		/// <summary>
		/// PlayerPrefs key, set to 1 after the first successful fetch of all saved games; while it
		/// is missing, MigrateSavedGames fetches before loading.
		/// </summary>
		public const string SAVE_MIGRATE = "saves_Migrated";

		static ISavedGameMetadata _gameData;
		/// <summary>
		/// Sync device and date from the last document read, kept static and so shared by every
		/// instance; the date is an OLE Automation date stored as a double.
		/// </summary>
		static string _syncDevice;
		static double _syncDate;
		public static double SyncDate { get { return _syncDate; } }

		/// <summary>
		/// The getters and setters touch only these dictionaries; ResolveData replaces a whole
		/// dictionary when the read document has that section.
		/// </summary>
		Dictionary<string, string> _stringKeys = new Dictionary<string, string>();
		Dictionary<string, int> _intKeys = new Dictionary<string, int>();
		Dictionary<string, float> _floatKeys = new Dictionary<string, float>();
		/// <summary>
		/// Holds the live dictionaries under the section keys just before serialization.
		/// </summary>
		Dictionary<string, object> _datatoCloud = new Dictionary<string, object>();
		/// <summary>
		/// Holds __cloudSyncDate and __cloudSyncDevice and is written as its own section.
		/// </summary>
		Dictionary<string, object> _syncInfo = new Dictionary<string, object>();

		bool _isAuth = false;
		/// <summary>
		/// Lets SavedGameOpened tell whether an open was asked for by Save, by a load, or by both.
		/// </summary>
		bool _isSaving = false;
		bool _isLoading = false;

		string _myDevice;
		string _header;
		string _message;

		public bool IsDataLoaded { get; protected set; }

		/// <summary>
		/// If the player is already authenticated the first load starts at once; otherwise
		/// HandleAuth waits for the authentication event.
		/// </summary>
		public GoogleCloudProvider() {

			_myDevice = SystemInfo.deviceModel;

       		if (PlayGamesPlatform.Instance.IsAuthenticated()) {
                HandleAuth();
            } else {
                AndroidGameCenterManager.OnAuthenticated += HandleAuth;
            }

        }

		public void DeleteAll () {

		}

    	public void DeleteKey (string key) {

    	}

    	/// <summary>
    	/// A missing key falls back to defaultValue here, while the one-argument overload falls
    	/// back to 0.
    	/// </summary>
    	public float GetFloat (string key, float defaultValue) {
    		if (!_floatKeys.ContainsKey(key)) {
    			return defaultValue;
    		}
			return GetFloat(key);
    	}

    	public float GetFloat (string key) {
    		if (!_floatKeys.ContainsKey(key)) {
    			return 0;
    		}
    		return _floatKeys[key];
    	}

    	public int GetInt (string key, int defaultValue) {
    		if (!_intKeys.ContainsKey(key)) {
    			return defaultValue;
    		}
			return GetInt(key);
    	}

    	public int GetInt (string key) {
    		if (!_intKeys.ContainsKey(key)) {
    			return 0;
    		}
    		return _intKeys[key];
    	}

    	public string GetString (string key, string defaultValue) {
    		if (!_stringKeys.ContainsKey(key)) {
    			return defaultValue;
    		}
			return GetString(key);
    	}

    	/// <summary>
    	/// A missing key yields string.Empty here, whereas the two-argument overload returns the
    	/// caller's default.
    	/// </summary>
    	public string GetString (string key) {
    		if (!_stringKeys.ContainsKey(key)) {
    			return string.Empty;
    		}
    		return _stringKeys[key];
    	}

    	/// <summary>
    	/// All three typed dictionaries are checked, so a key is found whatever type it was stored
    	/// under.
    	/// </summary>
    	public bool HasKey (string key) {
  			if (_floatKeys.ContainsKey(key) || _stringKeys.ContainsKey(key) || _intKeys.ContainsKey(key)) {
  				return true;
  			}
  			return false;
    	}

    	/// <summary>
    	/// Only memory changes here; the value reaches the cloud on the next Save after
    	/// authentication.
    	/// </summary>
    	public void SetFloat (string key, float value) {
    		_floatKeys[key] = value;
    	}

    	public void SetInt (string key, int value) {
    		_intKeys[key] = value;
    	}

    	public void SetString (string key, string value) {
    		_stringKeys[key] = value;
    	}

    	public string GetDeviceString() {
    		return SystemInfo.deviceModel;
    	}

    	/// <summary>
    	/// Marks the provider as authenticated, which lets Save write, and then starts the first
    	/// load.
    	/// </summary>
    	void HandleAuth () {
    		_isAuth = true;
			MigrateSavedGames();
    	}

    	/// <summary>
    	/// The sync stamp is refreshed even when unauthenticated, but in that case nothing is
    	/// written and no write is queued.
    	/// </summary>
    	public void Save () {
    		_syncInfo["__cloudSyncDate"] = DateTime.Now.ToOADate();
			_syncInfo["__cloudSyncDevice"] = GetDeviceString();

    		if (_isAuth) {
    			_isSaving = true;
    			OpenSavedFile();
    		}
    	}

    	/// <summary>
    	/// All three dictionaries plus the sync info go into one JSON object, e.g.
    	/// {"ints":{"coins":5},"floats":{},"strings":{},"syncinfo":{}}, which is then encoded as
    	/// UTF-8.
    	/// </summary>
    	byte[] SaveData () {
    		_datatoCloud[INTS] = _intKeys;
    		_datatoCloud[FLOATS] = _floatKeys;
    		_datatoCloud[STRINGS] = _stringKeys;
    		_datatoCloud[SYNC_INFO] = _syncInfo;
    		var text = Json.Serialize(_datatoCloud);
    		return ToBytes(text);
    	}

    	/// <summary>
    	/// On success, a Save is requested first, then the received data replaces the in-memory
    	/// values and OnDataLoaded is raised; a failed load is ignored.
    	/// </summary>
    	public void OnStateLoaded (bool success, int slot, byte[] data) {
    		if (success) {

    			Save();
    			ResolveData(data);
    			IsDataLoaded = true;
    			if (OnDataLoaded != null) {
    				OnDataLoaded();
    			}
    		} else {
    		}

    	}

    	/// <summary>
    	/// Bad UTF-8, bad JSON or a non-object root leaves every value untouched. A missing section
    	/// keeps the current dictionary, while a present section replaces it entirely and drops
    	/// keys it lacks.
    	/// </summary>
    	void ResolveData (byte[] data) {

    		var text = string.Empty;
    		var dataDict = new Dictionary<string, object>();

    		try {
	    		text = FromBytes(data);
	    		dataDict = Json.Deserialize(text) as Dictionary<string, object>;
    		} catch (Exception) {
    			return;
    		}

    		if (dataDict == null) {
    			return;
    		}

    		// The sync info is reset even when the document has no syncinfo section.
    		_syncInfo = new Dictionary<string, object>();

			if (dataDict.ContainsKey(SYNC_INFO)) {
				_syncInfo = (Dictionary<string, object>)dataDict[SYNC_INFO];
				object syncO;
				if (_syncInfo.TryGetValue("__cloudSyncDate", out syncO)) {
					_syncDate = (double)syncO;
				}

				if (_syncInfo.TryGetValue("__cloudSyncDevice", out syncO)) {
					_syncDevice = (string)syncO;
				}
			}


    		Dictionary<string, object> tempObj = new Dictionary<string, object>();

    		if (dataDict.ContainsKey(FLOATS)) {
    			_floatKeys = new Dictionary<string, float>();
    			tempObj = (Dictionary<string, object>)dataDict[FLOATS];
    			foreach(var kv in tempObj) {
    				// Convert.ChangeType turns whichever numeric type the JSON parser produced
    				// into a float, so both 3 and 2.5 load.
    				_floatKeys[kv.Key] = (float)Convert.ChangeType(kv.Value, typeof(float));
    			}
			}

			if (dataDict.ContainsKey(INTS)) {
    			_intKeys = new Dictionary<string, int>();
    			tempObj = (Dictionary<string, object>)dataDict[INTS];
    			foreach(var kv in tempObj) {
    				// Ints are unboxed as long first, because unboxing a boxed long straight to
    				// int throws InvalidCastException.
    				_intKeys[kv.Key] = (int)(long)kv.Value;
    			}
			}

			if (dataDict.ContainsKey(STRINGS)) {
    			_stringKeys = new Dictionary<string, string>();
    			tempObj = (Dictionary<string, object>)dataDict[STRINGS];
    			foreach(var kv in tempObj) {
    				_stringKeys[kv.Key] = (string)kv.Value;
    			}

    			// Exposes the device of the last cloud write through
    			// GetString("__cloudSyncDevice"), but only when the document has a strings
    			// section.
    			_stringKeys["__cloudSyncDevice"] = _syncDevice;

			}
    	}

    	void LogData () {
    		foreach (var kv in _floatKeys) {

    		}
    		foreach (var kv in _intKeys) {

    		}
    		foreach (var kv in _stringKeys) {

    		}
    	}


		/// <summary>
		/// The same UTF-8 encoding is used in both directions, so text round-trips between SaveData
		/// and ResolveData.
		/// </summary>
		byte[] ToBytes(string dataToByte)
		{
			return System.Text.Encoding.UTF8.GetBytes(dataToByte);
		}

		string FromBytes(byte[] dataToString)
		{
			return System.Text.Encoding.UTF8.GetString(dataToString);
		}





		/// <summary>
		/// Conflicts are settled by taking the server copy whole, with no per-key merge.
		/// </summary>
		public byte[] OnStateConflict (int slot, byte[] local, byte[] server) {
			return server;
    	}

    	public void OnStateSaved (bool success, int slot) {
    		if (success) {

    		}
    	}

		public void OnSavedGameWritten (SavedGameRequestStatus status, ISavedGameMetadata game) {
			if (status == SavedGameRequestStatus.Success) {
			}
		}



		public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) {
			// The flags clear first, even on failure, so a failed open needs a new Save or load to
			// try again, and a callback that runs at once sees no stale request.
			bool saving = _isSaving;
			bool loading = _isLoading;
			_isSaving = false;
			_isLoading = false;
			if (status == SavedGameRequestStatus.Success) {
                // handle reading or writing of saved game.
                if (saving && !loading) {
					Debug.Log("Saving Saved Games to " + game);

					// The stamp is refreshed again here so that the written document carries the
					// time of the commit rather than the time of the Save call.
					_syncInfo["__cloudSyncDate"] = DateTime.Now.ToOADate();
					_syncInfo["__cloudSyncDevice"] = GetDeviceString();

		            SavedGameMetadataUpdate.Builder builder;
		            SavedGameMetadataUpdate.Builder builderTest = new SavedGameMetadataUpdate.Builder();

		            // Played time adds whole seconds since app start to the stored total; for
		            // example, 100 s stored plus 30.7 s since start gives 130 s.
		            builder = builderTest
		            	.WithUpdatedPlayedTime(game.TotalTimePlayed.Add(new TimeSpan(0,0,(int)Time.realtimeSinceStartup)))
		            	.WithUpdatedDescription("Saved Game at " + DateTime.Now);
					
					SavedGameMetadataUpdate ssGameUpdateTest = builder.Build();
					
					((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, ssGameUpdateTest, SaveData(), SavedGameWritten);

				} else if (loading) {
		            // handle reading; a Save asked for meanwhile runs once the read is done
					((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, (readStatus, readData) => {
						SavedGameLoaded(readStatus, readData);
						if (saving) {
							Save();
						}
					});
				}
			} else {
				Debug.LogWarning("Error opening game: " + status);
			}
		}

		/// <summary>
		/// A failed read only logs a warning and leaves IsDataLoaded as it was.
		/// </summary>
		public void SavedGameLoaded(SavedGameRequestStatus status, byte[] data) {
			if (status == SavedGameRequestStatus.Success) {

				Debug.Log("SaveGameLoaded, success=" + status);
				ResolveData(data);
				IsDataLoaded = true;
				if (OnDataLoaded != null) {
					OnDataLoaded();
				}
			} else {
				Debug.LogWarning("Error reading game: " + status);
			}
		}

		public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game) {
			if (status == SavedGameRequestStatus.Success) {
			} else {
				Debug.LogWarning("Error saving game: " + status);
			}
		}

		/// <summary>
		/// On success the saved game is loaded and the migration marker is set, so later runs skip
		/// the fetch; on failure the marker stays unset and no load starts.
		/// </summary>
		public void FetchedSavedData (SavedGameRequestStatus status, List<ISavedGameMetadata> fetchedList) {
			if (status == SavedGameRequestStatus.Success) {

				foreach (var gameMeta in fetchedList) {
				}

				LoadSavedGames();
				PlayerPrefs.SetInt(SAVE_MIGRATE, 1);
			}
		}

		/// <summary>
		/// The first run on a device fetches all saved games from cache or network before loading,
		/// and later runs load straight away.
		/// </summary>
		public void MigrateSavedGames () {
			if (!PlayerPrefs.HasKey(SAVE_MIGRATE)) {
				((PlayGamesPlatform)Social.Active).SavedGame.FetchAllSavedGames(DataSource.ReadCacheOrNetwork, FetchedSavedData);
			} else {
				LoadSavedGames();
			}
		}

		void LoadSavedGames () {
			_isLoading = true;
			OpenSavedFile();
		}

		/// <summary>
		/// Opens the fixed saved-game name from cache or network with manual conflict resolution,
		/// with conflict-data prefetching turned off.
		/// </summary>
		void OpenSavedFile () {
			((PlayGamesPlatform)Social.Active).SavedGame.OpenWithManualConflictResolution("Kickerinho", GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork, false, (resolver, original, originalData, unmerged, unmergedData) => {

				// In a conflict the first copy is chosen as the opened game, and the other copy is
				// not used.
				resolver.ChooseMetadata(original);

			},SavedGameOpened);
		}

    }

}
