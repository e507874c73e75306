/*
 * Data-less UI marker for the powerup panels that the powerup panel systems open and close.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Ui]
    public class PowerupsPanelComponent : Entitas.IComponent
    {
    }
}
