// The game's own copy of Unity Analytics types, moved here from src/UnityEngine so the analytics stand-in can use them.
namespace UnityEngine.Analytics.Experimental
{
        /// <summary>
        /// Soft is 0, so a default-initialized store type reads as Soft.
        /// </summary>
        public enum StoreType
        {

            Soft,

            Premium,
        }
    }
