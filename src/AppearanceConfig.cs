/*
 * Loads every appearance asset from the Bodies, Feet, Hair, Legs and Torso resource folders,
 * initializes each one, and marks every piece of the starting sets as owned. Initialize must run
 * before Items or GetItemById is used, because the item list is created there. The default boy and
 * girl sets are picked from the starting sets by the body's sex, and GetDefault returns one piece
 * of such a set by category.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zalvevex
{
    public class AppearanceConfig : ScriptableObject
    {
        #region Inspector Variables

        [SerializeField]
        public List<AppearanceSet> _startingSets;

        #endregion Inspector Variables

        public List<AppearanceAsset> Items
        {
            get { return _items; }
        }

        private List<AppearanceAsset> _items;

        public AppearanceAsset GetItemById(string id, bool anyCategory = false)
        {
            // Returns null when nothing matches. With anyCategory only the part after the first
            // dot of the id is compared, so "Hair.Bob" matches "Bob".
            return _items.Find((AppearanceAsset item) =>
            {
                return (anyCategory ? item.Id.Split('.')[1] : item.Id) == id;
            });
        }

        public void Initialize()
        {
            _items = new List<AppearanceAsset>();
            _items.AddRange(Resources.LoadAll<AppearanceAsset>("Bodies/"));
            _items.AddRange(Resources.LoadAll<AppearanceAsset>("Feet/"));
            _items.AddRange(Resources.LoadAll<AppearanceAsset>("Hair/"));
            _items.AddRange(Resources.LoadAll<AppearanceAsset>("Legs/"));
            _items.AddRange(Resources.LoadAll<AppearanceAsset>("Torso/"));
            // Each asset must be initialized before the starting sets are marked owned, since
            // SetOwned goes through the store item that Init creates.
            foreach (var item in _items)
            {
                item.Init();
            }




            foreach (var set in _startingSets)
            {
                set.body.SetOwned();
                set.torso.SetOwned();
                set.legs.SetOwned();
                set.feet.SetOwned();
                set.hair.SetOwned();
            }
        }

        public AppearanceSet DefaultBoy
        {
            // First throws when no starting set has a male body; the girl variant likewise needs
            // at least one female set.
            get { return _startingSets.Where((s) => s.IsMale).First(); }
        }

        public AppearanceSet DefaultGirl
        {
            get { return _startingSets.Where((s) => !s.IsMale).First(); }
        }

        public IEnumerable<AppearanceSet> DefaultSets
        {
            get { return _startingSets; }
        }

        public IEnumerable<AppearanceSet> DefaultBoys
        {
            get { return _startingSets.Where((s) => s.IsMale); }
        }

        public IEnumerable<AppearanceSet> DefaultGirls
        {
            get { return _startingSets.Where((s) => !s.IsMale); }
        }

        public AppearanceAsset GetDefault(bool isMale, AppearanceAsset.AssetCategory category)
        {
            var set = isMale ? DefaultBoy : DefaultGirl;
            switch (category)
            {
                case AppearanceAsset.AssetCategory.Body:
                    return set.body;
                case AppearanceAsset.AssetCategory.Feet:
                    return set.feet;
                case AppearanceAsset.AssetCategory.Hair:
                    return set.hair;
                case AppearanceAsset.AssetCategory.Legs:
                    return set.legs;
                case AppearanceAsset.AssetCategory.Torso:
                    return set.torso;
                default:
                    // Only reached for values outside the five categories.
                    return null;
            }
        }
    }
}
