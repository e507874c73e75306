/*
 * Trick sides: Left is set to -1, so the implicit values continue as Center 0 and Right 1.
 */
namespace Zalvevex
{
    public enum TrickSide
    {
        Left = -1,
        Center,
        Right
    }
}
