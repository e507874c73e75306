/*
 * A meta event entity that carries one analytics event's columns.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

namespace Zalvevex
{
	[MetaAttribute]
	public class TreasureDataEventComponent : IComponent
	{
		public Dictionary<string, object> data;
	}
}
