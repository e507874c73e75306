/*
 * Keeps the player's stock of consumables in a persistent list keyed by item id, and acts on the
 * ConsumableItem components found under this object. A purchase charges through CurrencyManager,
 * adds one unit per bought item and reports analytics. Consuming takes GetPrice units from stock
 * and calls the item's Consume, which raises its level; RestoreItem gives back one level and its
 * unit. Static events tell listeners when items are added, consumed or restored, and every static
 * member goes through Instance.
 */
using System;
using System.Collections.Generic;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex {

    public class ConsumableManager : Manager<ConsumableManager>
    {
        /// <summary>
        /// This key is passed to the persistent list's Init.
        /// </summary>
        private const string PersistentKey = "tbs.consumables";

        [SerializeField]
        public class InventoryEntry
        {
            public string itemId;
            public int ownedCount;
        }

        protected List<ConsumableItem> _items;
        [Inject]
        private AnalyticsService _service;

        private PersistentList<InventoryEntry> _inventory;

        protected override void Initialize()
        {
            // GetItemById only knows the ConsumableItem components that exist under this object at
            // initialization.
            _items = new List<ConsumableItem>(GetComponentsInChildren<ConsumableItem>());
            _inventory = new PersistentList<InventoryEntry>();
            _inventory.Init(PersistentKey);
            // Registers the methods on this type that are marked CommandHandler with the command
            // handler system.
            CommandHandlers.RegisterCommandHandlers(typeof(ConsumableManager));
        }

        [CommandHandler]
        public static void BuyItem(string itemId)
        {
            // The item's single-unit price is charged and one unit is added on success; a purchase
            // event is recorded either way, with status Completed or NotEnoughMoney.
            ConsumableItem item = GetItemById(itemId);
            var status = PurchaseStatus.Completed;
            if (CurrencyManager.MakePurchase(item.Price))
            {
                AddItem(itemId);
            }
            else
            {
                status = PurchaseStatus.NotEnoughMoney;
            }

            Instance.CreatePurchaseEvent(item.Id, item.Price.coins, 1, status);
        }

        /// <summary>
        /// The given price is charged once for the whole batch and then count units are added, so
        /// count 3 adds three. Analytics receive the resulting stock from ItemCount.
        /// </summary>
        [CommandHandler]
        public static void BuyItem(string itemId, int count, Price price)
        {
            ConsumableItem item = GetItemById(itemId);
            var status = PurchaseStatus.Completed;
            if (CurrencyManager.MakePurchase(price))
            {
                Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.CONSUMABLE_BOUGHT, itemId, count);
                for (int i = 0; i < count; i++)
                {
                    AddItem(itemId);
                }
                Manager<NewUnityAnalyticsManager>.Instance.AcquiredConsumable(itemId, AcquisitionType.Soft,
                    AcquisitionSource.Store, count, ItemCount(itemId));
            }
            else
            {
                status = PurchaseStatus.NotEnoughMoney;
            }

            Instance.CreatePurchaseEvent(item.Id, price.coins, count, status);
        }

        /// <summary>
        /// These events start with empty handlers so raising them needs no null check.
        /// </summary>
        public static event Action Consuming = () =>
        {
        };

        public static BetterEvent<string> Restored = new BetterEvent<string>(10);

        public static event Action<string> Consumed = (a) =>
        {
        };

        public static event Action<string> Added = (a) =>
        {
        };

        /// <summary>
        /// A missing entry is created with a count of 1; otherwise the existing count goes up by
        /// one. Added fires in both cases.
        /// </summary>
        public static void AddItem(string itemId)
        {
            InventoryEntry existing = GetEntry(itemId);
            if (existing != null)
            {
                existing.ownedCount++;
            }
            else
            {
                Instance._inventory.List.Add(new InventoryEntry { itemId = itemId, ownedCount = 1 });
            }

            Added(itemId);
        }

        public static ConsumableItem GetItemById(string itemId)
        {
            return Instance._items.Find(i => i.Id == itemId);
        }

        /// <summary>
        /// Unknown ids count as zero.
        /// </summary>
        public static int ItemCount(string itemId)
        {
            InventoryEntry entry = GetEntry(itemId);
            return entry != null ? entry.ownedCount : 0;
        }

        public static List<ConsumableItem> Items
        {
            get
            {
                return Instance._items;
            }
        }

        [CommandHandler]
        public static void ConsumeItem(string itemId)
        {
            InventoryEntry entry = GetEntry(itemId);
            ConsumableItem item = GetItemById(itemId);
            // An item already at maxLevel (3) is left untouched, and Consumed is not raised.
            if (item.Level >= ConsumableItem.maxLevel)
            {
                return;
            }

            int cost = GetPrice(itemId);
            // With stock 1 and cost 1, stock drops to 0, Consuming fires and the item's level
            // rises by one. With too little stock, nothing is deducted and the level stays, yet
            // Consumed is still raised below.
            if (entry != null && entry.ownedCount >= cost)
            {
                entry.ownedCount -= cost;
                Consuming();
                Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.CONSUMABLE_USED, "id", itemId);
                Manager<NewUnityAnalyticsManager>.Instance.SpentConsumable(itemId, 1, entry.ownedCount);
                item.Consume();
            }

            Consumed(itemId);
        }

        public static void RestoreItem(string itemId)
        {
            ConsumableItem item = GetItemById(itemId);
            // An item at level 0 has nothing to give back; otherwise one unit returns to stock and
            // the level drops by one.
            if (item.Level <= 0)
            {
                return;
            }

            InventoryEntry entry = GetEntry(itemId);
            int cost = GetPrice(itemId);
            entry.ownedCount += cost;
            item.Level--;
            Restored.Invoke(itemId);
        }

        /// <summary>
        /// Every item costs one unit per use, whatever its id.
        /// </summary>
        public static int GetPrice(string itemId)
        {
            return 1;
        }

        protected static InventoryEntry GetEntry(string itemId)
        {
            return Instance._inventory.List.Find(i => i.itemId == itemId);
        }

        protected void CreatePurchaseEvent(string itemId, float cost, int count, PurchaseStatus status)
        {
            // The consumable constant fills both category arguments, and the currency is always
            // coins.
            _service.CreatePurchase(TreasureDataConsts.consumable,
                itemId,
                TreasureDataConsts.consumable,
                CurrencyType.Coins.ToString(),
                count,
                cost,
                status);
        }
    }

}
