/*
 * Toggle axes: x is 0 and y is 1.
 */
namespace Zalvevex
{
    public enum ToggleAxis
    {
        x,
        y
    }
}
