/*
 * Unique meta counter of consecutive rounds that count as successful for rate-us.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Meta]
	[Unique]
	[CustomPrefix("flag")]
	public class ConsecutiveSuccessfulRoundsForRateUsComponent: IComponent {
		public int value;
	}
}
