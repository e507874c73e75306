using System;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    /// <summary>
    /// A country offered in the flag dropdown; the flag sprite is found by its id.
    /// </summary>
    [Serializable]
    public class CountryFlagDefinition
    {
        public string countryName;
        public string flagSpriteId;

        public Sprite GetFlagSprite()
        {
            return SpriteDictionary.GetById(flagSpriteId);
        }
    }
}
