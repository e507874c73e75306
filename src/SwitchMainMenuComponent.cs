/*
 * Unique ui request naming the main-menu panel to switch to.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
	[Ui, Unique]
	public class SwitchMainMenuComponent : IComponent
	{
		public MainMenuPanels panel;
	}
}
