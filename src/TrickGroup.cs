/*
 * Trick groups: Standing 0, Sitting 1 and Laying 2.
 */
namespace Zalvevex
{
    public enum TrickGroup
    {
        Standing,
        Sitting,
        Laying
    }
}
