/*
 * Empty meta component used as a flag marking that cloud save sync finished.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common;

namespace Zalvevex
{
	[Meta]
	[CustomPrefix("flag")]
	public class CloudSaveSyncCompletedComponent : IComponent
	{
	}
}
