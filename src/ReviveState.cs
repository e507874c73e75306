/*
 * Revive listener and the ReviveState values it receives; None is 0, so it is also the default
 * value.
 */
namespace Zalvevex
{
    public interface IReviveListener
    {
        void ReviveStateUpdated(ReviveState reviveState);
    }

    public enum ReviveState
    {
        None,
        ModalDisplayed,
        Confirmed,
        Countdown,
        Consumed,
        Rejected
    }
}
