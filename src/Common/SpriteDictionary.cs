/*
 * Loads UI sprites by id from the Sprites resource folder and caches them in a static dictionary
 * shared by all callers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// UI sprites by id, loaded from Resources/Sprites and kept once loaded.
    /// </summary>
    public static class SpriteDictionary
    {
        const string Folder = "Sprites/";

        static readonly Dictionary<string, Sprite> _sprites = new Dictionary<string, Sprite>();

        public static Sprite GetById(string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            Sprite sprite;
            // A missing entry or a cached sprite that Unity treats as null loads again; a failed
            // load is cached as null, so it is retried on each call.
            if (!_sprites.TryGetValue(id, out sprite) || sprite == null)
            {
                sprite = Resources.Load<Sprite>(Folder + id);
                _sprites[id] = sprite;
            }
            return sprite;
        }
    }
}
