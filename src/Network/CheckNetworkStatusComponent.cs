/*
 * Unique meta flag, with the flag prefix; setting it starts a network ping check.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.Network
{
	[Meta, Unique, CustomPrefix("flag")]
	public class CheckNetworkStatusComponent : IComponent
	{
	}
}
