/*
 * Base class for a powerup that the player activates during a round. Consume raises Level by one,
 * and every Level assignment fires LevelChanged. The coin price comes from the injected config's
 * powerup pack that matches this Id with an amount of 1. ConsumableManager stops consumption at
 * maxLevel.
 */
using System;
using UnityEngine;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex {

    [System.Serializable]
    public abstract class ConsumableItem : MonoBehaviour
    {
        public event Action LevelChanged = () => {};

        public abstract string Id { get; }
        private int _level;
        public const int maxLevel = 3;

        [Inject]
        private readonly GameConfig _config;


        public Price Price
        {
            get
            {
                PowerupPack powerupPack = _config.powerupConfig.powerupPacks.Find(p => p.amount == 1 && p.powerupId == Id);
                return new Price
                {
                    coins = powerupPack.scPrice
                };
            }
        }

        public virtual void Consume()
        {
            Level++;
        }

        public int Level {
            get { return _level; }
            set
            {
                // LevelChanged fires on every assignment, even when the value does not change.
                _level = value;
                LevelChanged();
            }
        }

        public virtual string LocalizedName => LocalizationManager.GetLocalizedText("consumable_" + Id);
    }

}
