/*
 * Seven fail reasons: wrong input, or an early or late tap, hold or release.
 */
namespace Zalvevex
{
    public enum FailReason
    {
        EarlyTap,
        LateTap,
        WrongInput,
        EarlyHold,
        LateHold,
        EarlyRelease,
        LateRelease
    }
}
