/*
 * Unique meta count of revives bought with gems, which drives the revive price.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Meta]
	[Unique]
	public class ReviveHCPurchaseCountComponent: IComponent {
		public int value;
	}
}
