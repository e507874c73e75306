/*
 * A unique meta flag that requests a refresh of the team views.
 */
using Entitas.CodeGeneration.Attributes;
using Entitas;

namespace Zalvevex
{
	[CustomPrefix("flag"), Unique]
	[MetaAttribute]
	public class TeamStateUpdateComponent : IComponent {}
}
