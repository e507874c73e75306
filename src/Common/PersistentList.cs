using System;
using System.Collections.Generic;
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex.Common
{
    /// <summary>
    /// A List like class that manages persistent storages.
    /// ! Only use classes that are serializable with MiniJSON !
    /// </summary>
    public class PersistentList<T> where T : class
    {
        public Action Saving;
        public Action Loaded;
        public Action Loading;

        protected string _persistentStorageKey;
        protected List<T> _list = new List<T>();
        protected PersistentListData _data;

        //ensure mini list serializes only strings
        [Serializable]
        protected class PersistentListData
        {
            [SerializeField]
            public List<string> keys = new List<string>();
        }

        public PersistentList() { }

        public List<T> List
        {
            get { return _list; }
        }

        /// <summary>
        /// Initially call this to register to storage events
        /// </summary>
        /// <param name="persistentStorageKey"></param>
        public void Init(string persistentStorageKey)
        {
            _persistentStorageKey = persistentStorageKey;
            
            Load();

            PersistentStorage.Saving.Add(SaveElements);
            PersistentStorage.Loaded.Add(Load);
        }

        /// <summary>
        /// Load List from Storage
        /// </summary>
        protected void Load()
        {
            if (Loading != null) Loading();
            // A missing index object makes an empty index and writes it at once, so later saves
            // have somewhere to put keys.
            _data = PersistentStorage.GetObject<PersistentListData>(_persistentStorageKey);

            if(_data == null)
            {
                if (_list == null) _list = new List<T>();
                else _list.Clear();

                _data = new PersistentListData();
                PersistentStorage.SetObject(_persistentStorageKey, _data);
            }
            //load from data
            else
            {
                if (_list == null) _list = new List<T>();
                else _list.Clear();

                // Runs backwards so RemoveAt does not skip indices; entries are inserted at the front
                // so the list keeps index order.
                for (var i = _data.keys.Count - 1; i >= 0; i--)
                {
                    var checkValue = PersistentStorage.GetObject<T>(_data.keys[i]);
                    // Entries whose object is gone are dropped from the index instead of adding
                    // null to the list.
                    if (checkValue == null)
                    {
                        _data.keys.RemoveAt(i);
                        continue;
                    }

                    // Reads the object a second time; the entry added is this second read, not
                    // checkValue.
                    _list.Insert(0, PersistentStorage.GetObject<T>(_data.keys[i]));
                }
            }

            if (Loaded != null) Loaded();
        }

        /// <summary>
        /// Deletes all elements from persistent storage
        /// </summary>
        protected void DeleteElementsFromStorage()
        {
            if(_data != null)
            {
                if(_data.keys != null)
                {
                    // Deletes by the key pattern built from position (key plus i), not by the
                    // stored key names, so it matches only the keys SaveElements makes.
                    for(var i = 0; i < _data.keys.Count; i++)
                    {
                        var key = _persistentStorageKey + i;
                        PersistentStorage.DeleteKey(key);
                    }
                }
                // Assumes keys is not null; if it were, the check above would be skipped and this
                // line would throw.
                _data.keys.Clear();
            }
        }

        /// <summary>
        /// Saves List to Storage
        /// </summary>
        protected void SaveElements()
        {
            // Old keys are cleared first, so elements left over after the list shrinks are
            // removed. Example: 5 stored, 3 now, so key3 and key4 are deleted.
            if (Saving != null) Saving();
            //delete keys
            DeleteElementsFromStorage();

            //save every list item to its own
            //key and save the keys to the persistentStorageKey
            for (var i = 0; i < _list.Count; i++)
            {
                var key = _persistentStorageKey + i;
                // Each element goes under the storage key followed by its index, e.g. "team0",
                // "team1".
                PersistentStorage.SetObject(key, _list[i]);
                _data.keys.Add(key);
            }
        }
    }
}
