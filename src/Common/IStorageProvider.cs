/*
 * Key-value storage contract for float, int and string values, where each getter has an overload
 * taking an explicit default. Loading can finish later, so OnDataLoaded and IsDataLoaded let
 * callers check or await it.
 */
using System;

namespace Zalvevex.Common
{
    public interface IStorageProvider
    {
        event Action OnDataLoaded;
        bool IsDataLoaded { get; }

        void DeleteAll();
        void DeleteKey(string key);
        float GetFloat(string key, float defaultValue);
        float GetFloat(string key);
        int GetInt(string key, int defaultValue);
        int GetInt(string key);
        string GetString(string key, string defaultValue);
        string GetString(string key);
        bool HasKey(string key);
        void Save();
        void SetFloat(string key, float value);
        void SetInt(string key, int value);
        void SetString(string key, string value);
    }
}
