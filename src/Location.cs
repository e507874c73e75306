using System;

namespace Zalvevex
{
    /// <summary>
    /// A play area: its sub-scene, the on-demand resource tag and its gem price. Free locations
    /// are always owned; bought ones are saved like every durable item.
    /// </summary>
    [Serializable]
    public class Location : DurableItem, IComparable<Location>
    {
        public string id;
        public string scene;
        public string odrTag;
        public int gemPrice;

        public override string ItemId => id;

        protected override void LoadState()
        {
            base.LoadState();
            if (gemPrice == 0)
            {
                SetOwned(true);
            }
        }

        /// <summary>
        /// Cheaper locations first, then by id, so the list order is the same on every sort.
        /// </summary>
        public int CompareTo(Location other)
        {
            int byPrice = gemPrice.CompareTo(other.gemPrice);
            return byPrice != 0 ? byPrice : string.CompareOrdinal(id, other.id);
        }
    }
}
