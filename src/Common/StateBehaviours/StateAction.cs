/*
 * Two state actions, Enter as 0 and Exit as 1.
 */
namespace Zalvevex.Common.StateBehaviours
{
    public enum StateAction
    {
        Enter, Exit
    }
}
