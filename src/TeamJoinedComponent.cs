/*
 * A unique meta flag that marks that a team was joined.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex{
    [Unique,CustomPrefix("flag"),Meta]
    public class TeamJoinedComponent : IComponent {}
}
