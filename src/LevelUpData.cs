/*
 * Level-up payload carrying only the new level.
 */
using UnityEngine;

namespace Zalvevex
{
    public struct LevelUpData
    {
        public int newLevel;
    }
}
