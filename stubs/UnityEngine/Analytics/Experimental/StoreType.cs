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
