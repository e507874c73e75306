/*
 * Unique meta count of consumed revives, raised by one per consumed revive.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Meta]
	[Unique]
	public class ConsumedRevivesComponent: IComponent {
		public int count;
	}
}
