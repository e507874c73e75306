/*
 * Serializable powerup config: a list of packs, each giving a pack id, a powerup id, an amount and
 * an scPrice.
 */
using System.Collections.Generic;

namespace Zalvevex
{
    [System.Serializable]
    public class PowerupConfig
    {
        public List<PowerupPack> powerupPacks;
    }

    [System.Serializable]
    public class PowerupPack
    {
        public int packId;
        public string powerupId;
        public int amount;
        public int scPrice;
    }
}
