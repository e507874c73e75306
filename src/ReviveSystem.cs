/*
 * Groups the revive systems in running order: init, modal display, ad and gem request handling,
 * confirm and reject, waiting for input, consuming, state reset, then UI and listener
 * notification.
 */
namespace Zalvevex {
    public class ReviveSystem : InjectableFeature {
		public ReviveSystem(Contexts contexts, GameConfig config) : base("ReviveSystems") {
			Add(new InitReviveSystem(contexts));
			Add(new DisplayReviveModalSystem(contexts, config));
			Add(new HandleReviveAdRequestSystem(contexts));
			Add(new HandleReviveHcPurchaseSystem(contexts, config));
			Add(new ConfirmReviveSystem(contexts, config));
			Add(new RejectReviveSystem(contexts));
			Add(new ReviveWaitForUserInputSystem(contexts));
			Add(new ConsumeReviveSystem(contexts));
			Add(new ResetReviveStateSystem(contexts));
			Add(new ReviveUISystem(contexts, config));
			Add(new NotifyReviveListenersSystem(contexts));
		}
	}
}
