/*
 * Defines how the trick that follows a given trick state is chosen.
 */
namespace Zalvevex
{
    public interface NextStateStrategy
    {
        TrickParameters Evaluate(TrickState fromState);
    }
}
