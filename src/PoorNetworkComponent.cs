/*
 * Unique meta component whose isPoor value is set by the ping retry logic.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
	[Meta, Unique, CustomPrefix("flag")]
	public class PoorNetworkComponent : IComponent
	{
		public bool isPoor;
	}
}
