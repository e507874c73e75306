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
