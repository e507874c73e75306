/*
 * Unique, empty meta flag signalling that persistent storage should be written.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common;

namespace Zalvevex
{
	[Meta]
	[CustomPrefix("flag")]
	[Unique]
	public class SaveRequestComponent : IComponent
	{
	}
}
