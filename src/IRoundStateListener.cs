/*
 * Round state listener and the RoundState values it receives; None is 0, so a default RoundState
 * equals None.
 */
namespace Zalvevex
{
    public interface IRoundStateListener
    {
        void RoundStateChanged(RoundState newState);
    }

    public enum RoundState
    {
        None,
        Idle,
        Running,
        Stopped,
        Finished
    }
}
