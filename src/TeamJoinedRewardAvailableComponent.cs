/*
 * A unique meta flag meaning that the team-join reward has not been granted yet.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

namespace Zalvevex
{
	[MetaAttribute]
	[CustomPrefix("flag"), Unique]
	public class TeamJoinedRewardAvailableComponent : IComponent {}
}
