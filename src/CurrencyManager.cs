/*
 * Holds the coin and gem balances in SecureInt fields, reads and writes them through
 * PersistentStorage, and reports each change through the static ValueChanged event with the delta
 * and new balance. Initialize loads the stored values and hooks LoadData and SaveData into the
 * storage's Loaded and Saving events; OnGameRestart unhooks them. Purchases check the balance
 * before deducting, and gains and spends are logged to analytics. Price is a serializable pair of
 * coins and gems that the static helpers read and build.
 */
using System;
using System.Collections.Generic;
using Opencoding.CommandHandlerSystem;
using Zalvevex.Common;
using Zalvevex.UI;
using UnityEngine;

namespace Zalvevex
{
    [Serializable]
    public struct Price
    {
        public int coins;
        public int gems;

        public bool IsAffordable
        {
            // Compares both amounts against the current balances; the gem check is the same as
            // Gems >= gems.
            get { return CurrencyManager.Coins >= coins && !(CurrencyManager.Gems < gems); }
        }

        public static Price Free
        {
            get {
                return new Price{
                    coins = 0,
                    gems = 0
                };
            }
        }

        public bool IsFree
        {
            get { return coins == 0 && gems == 0; }
        }

        /// <summary>
        /// Only the int-on-the-left form is defined: 3 * price with 10 coins and 2 gems gives 30
        /// coins and 6 gems.
        /// </summary>
        public static Price operator *(int val, Price aPrice)
        {
            return new Price
            {
                coins = aPrice.coins * val,
                gems = aPrice.gems * val
            };
        }
    }

    public class CurrencyManager : Manager<CurrencyManager>, IGameRestart
    {
        /// <summary>
        /// Recreated in each Initialize, so listeners added to an earlier instance no longer
        /// receive events.
        /// </summary>
        public static BetterEvent<CurrencyChangedData> ValueChanged;

        [SerializeField]
        protected Price _startingAmount;

        private SecureInt _coins;
        private SecureInt _gems;

        private const string CoinsKey = "tbs.currency.coins";
        private const string GemsKey = "tbs.currency.gems";

        protected override void Initialize()
        {
            base.Initialize();
            _coins = new SecureInt();
            _gems = new SecureInt();
            ValueChanged = new BetterEvent<CurrencyChangedData>(5);
            LoadData();
            PersistentStorage.Saving.Add(SaveData);
            PersistentStorage.Loaded.Add(LoadData);

            // Registers the static methods marked CommandHandler, AddCoins and AddGems, with the
            // command handler system.
            CommandHandlers.RegisterCommandHandlers(typeof(CurrencyManager));
        }

        public void OnGameRestart()
        {
            PersistentStorage.Saving.Remove(SaveData);
            PersistentStorage.Loaded.Remove(LoadData);
        }

        /// <summary>
        /// Overwrites the in-memory balances; it also runs on every storage Loaded event.
        /// </summary>
        private void LoadData()
        {
            _coins.Value = PersistentStorage.GetInt(CoinsKey, 888888888);
            _gems.Value = PersistentStorage.GetInt(GemsKey, 888888888);
        }

        private void SaveData()
        {
            PersistentStorage.SetInt(CoinsKey, _coins);
            PersistentStorage.SetInt(GemsKey, _gems);
        }

        public static int Coins
        {
            get { return Instance._coins.Value; }
        }

        public static int Gems
        {
            get { return Instance._gems.Value; }
        }

        /// <summary>
        /// Any type other than Coins or Gems falls back to the coin balance.
        /// </summary>
        public static int GetValue(CurrencyType currencyType)
        {
            switch (currencyType)
            {
                case CurrencyType.Coins:
                    return Coins;
                case CurrencyType.Gems:
                    return Gems;
            }
            return Coins;
        }

        /// <summary>
        /// Multiplies by count and discount, then rounds to the nearest multiple of 5: 30 coins
        /// times 3 at 0.8 is 72, and 72 / 5 = 14.4 rounds to 14, giving 70. Mathf.RoundToInt sends
        /// exact halves to the even integer, so 12.5 becomes 12, giving 60.
        /// </summary>
        public static Price DiscountedPrice(Price price, int count, float discount)
        {
            var result = new Price();
            var totalCoins = price.coins * count;
            var totalGems = price.gems * count;

            result.coins = Mathf.RoundToInt((totalCoins * discount) / 5f) * 5;
            result.gems = Mathf.RoundToInt((totalGems * discount) / 5f) * 5;
            
            return result;
        }

        /// <summary>
        /// All-or-nothing: both balances are checked before either is deducted, and a false result
        /// leaves them unchanged. A zero component raises no event or analytics entry, so a free
        /// price returns true silently.
        /// </summary>
        public static bool MakePurchase(Price price)
        {
            if (price.coins <= Coins && price.gems <= Gems)
            {
                Instance._coins.Value -= price.coins;
                Instance._gems.Value -= price.gems;
                if (price.coins > 0)
                {
                    Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.CURRENCY_SPENT, "Coins", price.coins);
                    ValueChanged.Invoke(new CurrencyChangedData()
                    {
                        currencyType = CurrencyType.Coins,
                        delta = -price.coins,
                        newValue = Instance._coins.Value
                    });
                }
                if (price.gems > 0)
                {
                    Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.CURRENCY_SPENT, "Gems", price.gems);
                    ValueChanged.Invoke(new CurrencyChangedData()
                    {
                        currencyType = CurrencyType.Gems,
                        delta = -price.gems,
                        newValue = Instance._gems.Value
                    });
                }
                return true;
            }
            return false;
        }

        [CommandHandler]
        public static void AddCoins(int value, GainSource aSource = GainSource.Default)
        {
            Instance._coins.Value += value;
            Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.CURRENCY_GAIN, "Coins", value);
            EmitCoinsAddedEvents(value, aSource);
        }

        private static void EmitCoinsAddedEvents(int value, GainSource source)
        {
            ValueChanged.Invoke(new CurrencyChangedData()
            {
                currencyType = CurrencyType.Coins,
                gainSource = source,
                delta = value,
                newValue = Instance._coins.Value
            });
        }

        [CommandHandler]
        public static void AddGems(int value, GainSource aSource = GainSource.Default)
        {
            Instance._gems.Value += value;
            Manager<AnalyticsManager>.Instance.LogEvent(SpecificEvents.CURRENCY_GAIN, "Gems", value);
            ValueChanged.Invoke(new CurrencyChangedData()
            {
                currencyType = CurrencyType.Gems,
                gainSource = aSource,
                delta = value,
                newValue = Instance._gems.Value
            });
        }

        /// <summary>
        /// Instance variant for a single currency; unlike the static MakePurchase, it raises
        /// ValueChanged even for a zero value and logs no analytics.
        /// </summary>
        protected bool MakePurchase(int value, SecureInt currency)
        {
            if (currency.Value >= value)
            {
                currency.Value -= value;
                ValueChanged.Invoke(new CurrencyChangedData()
                {
                    currencyType = GetCurrencyType(currency),
                    delta = -value,
                    newValue = currency.Value
                });
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any SecureInt that does not compare equal to _coins is reported as Gems.
        /// </summary>
        private CurrencyType GetCurrencyType(SecureInt currency)
        {
            if (currency == _coins)
                return CurrencyType.Coins;
            return CurrencyType.Gems;
        }

    }
}
