/*
 * Groups the rate-us state systems in order: the two init systems run first, and the success count
 * update runs before the condition check, so a just-finished round already counts.
 */
namespace Zalvevex {
	public class RateUsCoreSystem: InjectableFeature {
		public RateUsCoreSystem(Contexts contexts, GameConfig config) : base("Rate Us Core System") {
			Add(new InitLastRateUsShowDateTimeSystem(contexts));
			Add(new InitConsecutiveSuccessfulRoundsForRateUsSystem(contexts));
			Add(new UpdateConsecutiveSuccessfulRoundsForRateUsSystem(contexts, config));
			Add(new CheckRateUsConditionsSystem(contexts, config));
			Add(new SaveLastRateUsShowDateTimeSystem(contexts));
		}
	}
}
