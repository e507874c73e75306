/*
 * Listener receiving four trick timing bounds: minSuccess, minPerfect, maxPerfect and maxSuccess.
 */
namespace Zalvevex
{
    public interface ICurrentTrickTimingsListener
    {
        void CurrentTrickTimingsChanged(float minSuccess, float minPerfect, float maxPerfect, float maxSuccess);
    }
}
