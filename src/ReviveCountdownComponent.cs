/*
 * Unique meta count of seconds remaining in the revive countdown.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Meta]
	[Unique]
	public class ReviveCountdownComponent: IComponent {
		public float timeLeft;
	}
}
