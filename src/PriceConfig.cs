using System;
using Zalvevex.Common;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex
{
    /// <summary>
    /// Contains currency/price data for all the items in the game
    /// </summary>
    public class PriceConfig : ScriptableObject
    {
        /// <summary>
        /// Entry which contains an item id and price data
        /// </summary>
        [Serializable]
        public class Entry
        {
            public string itemId;
            public Price price;
            public bool isHidden;
            public int sortingBucket;
        }

        #region Variables

        //gems : coins exchange
        public const float gem2coinExchange = 25;
        public const int gemsPerLevel = 50;

        [SerializeField]
        protected List<Entry> _config;

        private static PriceConfig _instance;

        #endregion

        #region Lifecycle

        /// <summary>
        /// Only instance accessor
        /// </summary>
        protected static PriceConfig Instance
        {
            get
            {
                if (_instance == null)
                {

                    // Loaded once on first use from a Resources asset named PriceConfig.
                    _instance = Resources.Load<PriceConfig>("PriceConfig");
                }
                return _instance;
            }
        }
        #endregion

        #region Public

        /// <summary>
        /// Gets item price by item
        /// </summary>
        /// <param name="item">Item</param>
        /// <returns>Item price</returns>
        public static Price GetPrice(Item item)
        {
            return GetPrice(item.ItemId);
        }

        /// <summary>
        /// Gets item price by id
        /// </summary>
        /// <param name="itemId">Item id</param>
        /// <returns>Item price</returns>
        public static Price GetPrice(string itemId)
        {
            // First matching entry wins if an id appears twice.
            var item = Instance._config.Find(i => i.itemId == itemId);
            return (item != null ? item.price : Price.Free);
        }

        public static int GetSortingBucket(Item item)
        {
            return GetSortingBucket(item.ItemId);
        }

        public static int GetSortingBucket(string itemId)
        {
            var item = Instance._config.Find(i => i.itemId == itemId);
            // Items not in the config go in bucket 0.
            return (item != null ? item.sortingBucket : 0);
        }

        /// <summary>
        /// Check if item is available or hidden in the shop 
        /// </summary>
        /// <param name="itemId">Item id</param>
        /// <returns>Item is hidden</returns>
        public static bool IsHidden(string itemId)
        {
            var item = Instance._config.Find(i => i.itemId == itemId);
            // Items not in the config count as visible.
            return (item != null ? item.isHidden : false);
        }

        /// <summary>
        /// Set a new config
        /// </summary>
        /// <param name="config">custom config</param>
        public void SetConfig(List<Entry> config)
        {
            // Replaces the list on this instance only, not on the one the static methods load.
            _config = config;
        }

        public static int CoinsToGems(int coins, int numLevels)
        {
            // Coins are turned into gems at 25 coins each, times 1.5; for example 100 coins gives
            // 6 gems.
            float gems = ((float)coins / (gem2coinExchange)) * 1.5f;
            // Negative level counts become 0, so they add no gems; with the example above, 2
            // levels give 100 more, for 106 in total.
            int gemsPerLevels = Mathf.Max(0, numLevels) * gemsPerLevel;

            return Mathf.RoundToInt(gems) + gemsPerLevels;
        }

        #endregion
    }
}
