// The game's own copy of Unity Analytics types, moved here from src/UnityEngine so the analytics stand-in can use them.
namespace UnityEngine.Analytics.Experimental
{
        /// <summary>
        /// There is no None member; a default value reads as Soft.
        /// </summary>
        public enum AcquisitionType
        {

            Soft,

            Premium
        }
}
