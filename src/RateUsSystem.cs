/*
 * Combines the rate-us state systems with the popup UI systems, with the state systems running
 * first.
 */
namespace Zalvevex {
    public class RateUsSystem : InjectableFeature {
		public RateUsSystem(Contexts contexts, GameConfig config) : base("Rate Us System") {
			Add(new RateUsCoreSystem(contexts, config));
			Add(new RateUsUISystem(contexts, config));
		}
	}
}
