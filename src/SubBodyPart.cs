/*
 * Sub body parts with explicit values: NONE 0, LEFT 1 and RIGHT 2.
 */
namespace Zalvevex
{
    public enum SubBodyPart
    {
        NONE = 0,
        LEFT = 1,
        RIGHT = 2
    }
}
