/*
 * Unique meta value holding the current phase of the revive flow.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Meta]
	[Unique]
	public class ReviveStateComponent: IComponent {
		public ReviveState current;
	}
}
