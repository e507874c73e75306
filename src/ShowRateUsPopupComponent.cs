/*
 * Unique ui flag that ClearShowRateUsPopupSystem lowers again once it is raised.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Ui]
	[Unique]
	[CustomPrefix("flag")]
	public class ShowRateUsPopupComponent: IComponent {
	}
}
