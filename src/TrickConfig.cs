using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex
{
    /// <summary>
    /// Every trick of the game, looked up by hash, id or the level that unlocks it.
    /// </summary>
    [Serializable]
    public class TrickConfig
    {
        [SerializeField]
        protected List<Trick> _tricks;

        public List<Trick> Tricks => _tricks;

        public Trick GetTrick(int trickHash)
        {
            // Null when no trick has the hash.
            return _tricks.Find(t => t.TrickHash == trickHash);
        }

        public Trick GetTrick(string trickId)
        {
            return _tricks.Find(t => t.TrickId == trickId);
        }

        /// <summary>
        /// FNV-1a over the id's characters, so an id gives the same hash on every run; the
        /// serialized trick hashes are made with it.
        /// </summary>
        public int TrickIdToHash(string trickId)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in trickId)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return (int)hash;
            }
        }

        /// <summary>
        /// The first trick in list order that unlocks at exactly this level, or null.
        /// </summary>
        public Trick GetTrickForLevel(int level)
        {
            return _tricks.Find(t => t.RequiredLevel == level);
        }
    }
}
