/*
 * Describes one trick run by its hash, side and speed, and builds its state from that. Definition
 * resolves the hash through TrickManager on first read and caches it. Reset clears the cache, so
 * call it after changing trickHash. CreateState passes this same object to the definition.
 */
using System;
using UnityEngine;

namespace Zalvevex
{
    [Serializable]
    public class TrickParameters
    {
        public int trickHash;
        public TrickSide side;
        public TrickSpeed speed;

        private TrickDefinition _definition;

        public TrickDefinition Definition
        {
            get
            {
                if (_definition == null)
                {
                    _definition = TrickManager.GetDefinition(trickHash);
                }
                return _definition;
            }
        }

        public string TrickId => Definition.Id;

        public TrickState CreateState()
        {
            return Definition.CreateState(this);
        }

        public void Reset()
        {
            _definition = null;
        }
    }
}
