/*
 * Empty UI flag component marking entities whose view is a double-coins button.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Ui]
    public class DoubleCoinsButtonComponent : IComponent
    {
    }
}
