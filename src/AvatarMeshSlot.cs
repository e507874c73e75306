/*
 * Avatar mesh slots, numbered implicitly from Body as 0 to Feet as 5.
 */
namespace Zalvevex
{
    public enum AvatarMeshSlot
    {
        Body,
        Hair,
        Eyes,
        Torso,
        Legs,
        Feet
    }
}
