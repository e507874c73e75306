/*
 * Binds one shared MenuSwitcherService for injection.
 */
using Zenject;

namespace Zalvevex
{
	public class MenuSwitcherInstaller : Installer<MenuSwitcherInstaller>
	{
		public override void InstallBindings()
		{
			Container.Bind<MenuSwitcherService>().AsSingle();
		}
	}
}
