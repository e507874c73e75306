/*
 * Unique meta flag component; CustomPrefix makes its generated property begin with flag instead of
 * is.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Network
{
    [Meta][Unique]
    [CustomPrefix("flag")]
    public class MatchStatusChangedIsInBattleComponent : IComponent {}
}
