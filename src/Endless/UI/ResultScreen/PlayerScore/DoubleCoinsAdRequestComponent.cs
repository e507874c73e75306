/*
 * Unique, data-less meta flag; the generated code exposes it as a boolean with the flag prefix.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    [Unique]
    [Meta]
    [CustomPrefix("flag")]
    public class DoubleCoinsAdRequestComponent : Entitas.IComponent
    {
    }
}
