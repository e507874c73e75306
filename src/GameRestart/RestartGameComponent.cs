/*
 * Non-unique meta flag; each flagged entity requests one game restart.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.GameRestart {
	[Meta, CustomPrefix("flag")]
	public class RestartGameComponent: IComponent { }
}
