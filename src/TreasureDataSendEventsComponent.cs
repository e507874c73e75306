/*
 * A meta flag that requests sending the queued analytics events.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
	[MetaAttribute]
	[CustomPrefix("flag")]
	public class TreasureDataSendEventsComponent : IComponent {}
}
