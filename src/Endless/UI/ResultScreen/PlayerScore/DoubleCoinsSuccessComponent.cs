/*
 * Unique, data-less meta flag, accessed through a flag-prefixed boolean like the ad request flag.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Endless.UI.ResultScreen.PlayerScore
{
    [CustomPrefix("flag")]
    [Meta]
    [Unique]
    public class DoubleCoinsSuccessComponent : Entitas.IComponent
    {
    }
}
