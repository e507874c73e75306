/*
 * Serializable list of coin packs, each with an id, a coin amount and a gem price, plus a lookup
 * by id.
 */
using System;
using System.Collections.Generic;

namespace Zalvevex
{
    [System.Serializable]
    public class CurrencyConfig
    {
        public List<ScPack> scPacks;

        /// <summary>
        /// Linear search that returns the first pack with a matching id and throws when none
        /// matches.
        /// </summary>
        public ScPack GetScPackById(int id)
        {
            foreach (var scPack in scPacks)
            {
                if (scPack.id == id)
                {
                    return scPack;
                }
            }

            throw new Exception("Pack with " + id + " not found");
        }
    }

    [Serializable]
    public class ScPack
    {
        public int id;
        public int scValue;
        public int hcPrice;
    }
}
