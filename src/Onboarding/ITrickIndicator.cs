/*
 * Callback given each trick state transition as its previous and next state.
 */
namespace Zalvevex.Onboarding {

    public interface ITrickIndicator {
        void Idicate(TrickState prevState, TrickState nextState);
    }
}
