/*
 * A unique meta flag, read as flagMatchStatusChangedNotInBattle. CurrentMatchStatusService sets
 * it, and NotifyMatchStatusNotInBattleListenerSystem clears it.
 */
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Http;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Network
{
    [Meta]
    [Entitas.CodeGeneration.Attributes.Unique]
    [Entitas.CodeGeneration.Attributes.CustomPrefix("flag")]
    public class MatchStatusChangedNotInBattleComponent : IComponent { }
}
