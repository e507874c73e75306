/*
 * Serializable revive settings: trick threshold, modal and countdown timings, revives per round,
 * gem pricing and a product id.
 */
using System;
namespace Zalvevex {
	[Serializable]
	public class ReviveConfig {
		public int trickTreshold;
		public float modalDisplayDuration;

		public float countdownDuration;
		public float focusDropDelay;

		public int revivesPerRound;

		public int gemPrice;
		public int priceMultiplier;
	    public string specialOfferProductId;
	}
}
