/*
 * Groups the talking-head systems under a single feature named "TalkingHead System".
 */
using Zalvevex.TalkingHead;

namespace Zalvevex {
	public class TalkingHeadSystem : Feature {
		public TalkingHeadSystem(Contexts contexts, GameConfig config) : base("TalkingHead System") {
			Add(new ShowRoundStartMessageSystem(contexts));
		}
	}
}
