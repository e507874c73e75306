// Stand-in for GooglePlayGames.BasicApi.SavedGame (the Play Games plugin is not served by any
// registry): each saved game is a file under Application.persistentDataPath/SavedGames (the blob
// in <name>.bin, its metadata in <name>.json); callbacks run at once. One device means no
// conflicts, so the conflict callback is never called.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Only three statuses exist here; the plugin's enum also has TimeoutError and InternalError,
    /// which this stub never reports.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        Success = 1,
        BadInputError = -4,
        AuthenticationError = -3
    }

    /// <summary>
    /// The plugin's metadata also gives IsOpen, a cover image URL and the last-modified time; this
    /// stub's carries only these three.
    /// </summary>
    public interface ISavedGameMetadata
    {
        string Filename { get; }
        string Description { get; }
        TimeSpan TotalTimePlayed { get; }
    }

    public interface IConflictResolver
    {
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);

    public struct SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }
        public TimeSpan? UpdatedPlayedTime { get; private set; }

        public class Builder
        {
            string _description;
            TimeSpan? _playedTime;

            public Builder WithUpdatedDescription(string description)
            {
                _description = description;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan playedTime)
            {
                _playedTime = playedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { UpdatedDescription = _description, UpdatedPlayedTime = _playedTime };
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);
    }

    internal class SavedGameClient : ISavedGameClient
    {
        public bool Authenticated;

        static string Folder
        {
            get { return Path.Combine(Application.persistentDataPath, "SavedGames"); }
        }

        /// <summary>
        /// source and prefetchDataOnConflict are ignored here, while the plugin uses them to pick
        /// cache or network and to fetch both versions on a conflict.
        /// </summary>
        public void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            if (!Authenticated)
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            // Only empty names and characters the file system forbids are rejected here; the
            // plugin is stricter and accepts at most 100 letters, digits and the signs - . _ ~.
            if (string.IsNullOrEmpty(filename) || filename.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            completedCallback(SavedGameRequestStatus.Success, ReadMetadata(filename));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!Authenticated)
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            var path = Path.Combine(Folder, metadata.Filename + ".bin");
            completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!Authenticated)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            var updated = new Metadata
            {
                Filename = metadata.Filename,
                Description = updateForMetadata.UpdatedDescription ?? metadata.Description,
                TotalTimePlayed = updateForMetadata.UpdatedPlayedTime ?? metadata.TotalTimePlayed
            };
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(Path.Combine(Folder, updated.Filename + ".bin"), updatedBinaryData);
            File.WriteAllText(Path.Combine(Folder, updated.Filename + ".json"), JsonConvert.SerializeObject(updated));
            callback(SavedGameRequestStatus.Success, updated);
        }

        /// <summary>
        /// source is ignored here; the list is read from the files on disk, where the plugin would
        /// choose between its cache and the network.
        /// </summary>
        public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
        {
            if (!Authenticated)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            var games = new List<ISavedGameMetadata>();
            if (Directory.Exists(Folder))
            {
                foreach (var file in Directory.GetFiles(Folder, "*.json"))
                {
                    games.Add(ReadMetadata(Path.GetFileNameWithoutExtension(file)));
                }
            }
            callback(SavedGameRequestStatus.Success, games);
        }

        static Metadata ReadMetadata(string filename)
        {
            var path = Path.Combine(Folder, filename + ".json");
            return File.Exists(path) ? JsonConvert.DeserializeObject<Metadata>(File.ReadAllText(path)) : new Metadata { Filename = filename };
        }

        class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
            public string Description { get; set; }
            public TimeSpan TotalTimePlayed { get; set; }

            public override string ToString()
            {
                return "[SavedGame " + Filename + ": " + Description + ", played " + TotalTimePlayed + "]";
            }
        }
    }
}
