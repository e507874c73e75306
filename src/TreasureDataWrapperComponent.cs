/*
 * A unique meta component that holds the TreasureData wrapper that events are forwarded to.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
	[MetaAttribute]
	[Unique]
	public class TreasureDataWrapperComponent : IComponent
	{
		public TreasureDataWrapper wrapper;
	}
}
