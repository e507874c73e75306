/*
 * Four buff kinds, numbered implicitly from Point as 0 to Exp as 3.
 */
namespace Zalvevex
{
    public enum BuffType
    {
        Point,
        Frenzy,
        Coin,
        Exp
    }
}
