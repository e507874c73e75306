/*
 * Unique ui component holding the panel switcher that main-menu switch requests drive.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
	[Ui,Unique]
	public class MainMenuSwitcherComponent : IComponent
	{
		public IPanelSwitcher instance;
	}
}
