/*
 * Unique meta flag requesting a revive paid for by watching an ad.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Meta, Unique, CustomPrefix("flag")]
	public class ReviveAdRequestComponent: IComponent { }	
}
