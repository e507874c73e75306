/*
 * A unique meta flag that is set while a talking-head message is on screen.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
	[Meta]
	[Unique]
	public class TalkingHeadDisplayedComponent : IComponent {}
}
