/*
 * Unique ui flag that, when set, allows the rate-us popup to be shown.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
    [Ui]
	[Unique]
	[CustomPrefix("flag")]
	public class CanRateUsPopupBeShownComponent: IComponent { }
}
