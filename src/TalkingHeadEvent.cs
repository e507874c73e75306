/*
 * Talking head events, whose only member is RoundStart.
 */
namespace Zalvevex
{
    public enum TalkingHeadEvent
    {
        RoundStart
    }
}
