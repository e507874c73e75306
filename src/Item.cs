using Zalvevex.Common;

namespace Zalvevex {
	/// <summary>
    /// Base shop item class
    /// </summary>
	public abstract class Item
	{
		#region Abstract

        /// <summary>
        /// Id of this shop item
        /// </summary>
		public abstract string ItemId { get; }
		#endregion

		#region Shop Item implementation

        /// <summary>
        /// Localized name of the item
        /// </summary>
		public virtual string LocalizedName
		{
			get
			{
				return LocalizationManager.GetLocalizedText(LocalizationCode);
			}
		}

        /// <summary>
        /// Localization code used for localization
        /// </summary>
        public virtual string LocalizationCode {
			get {
				// Key is the item id plus _name.
				return ItemId + "_name";
			}
		}

        /// <summary>
        /// Tries to complete the "Purchase" of the item
        /// </summary>
        /// <returns>True if in-app currency is enough to "buy" this item</returns>
		public virtual bool Buy()
		{
			// Returns whether the currency purchase succeeded.
			return CurrencyManager.MakePurchase(GetPrice());
		}

        /// <summary>
        /// Gets price of this item
        /// </summary>
        public Price GetPrice()
        {
            // Items missing from the config come back as Price.Free.
            return PriceConfig.GetPrice(this);
        }
        #endregion
	}
}
