/*
 * Unique ui flag raised when the rate-us popup shows, then lowered again.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Ui]
	[Unique]
	[CustomPrefix("flag")]
	public class OnRateUsPopupShowComponent : IComponent { 
	}
}
