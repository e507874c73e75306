/*
 * Groups the popup systems in order: show the popup and raise the show flag, record the show time,
 * then lower the flag.
 */
namespace Zalvevex {
    public class RateUsUISystem : InjectableFeature {
		public RateUsUISystem(Contexts contexts, GameConfig config) : base("Rate Us UI System") {
			Add(new ShowRateUsPopupSystem(contexts, config));
			Add(new UpdateLastRateUsShowDateTimeSystem(contexts, config));
			Add(new ClearOnRateUsPopupShowSystem(contexts, config));
		}
	}
}
