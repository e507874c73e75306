/*
 * Registers WaitPanelService in the Zenject container as one shared instance.
 */
using Zenject;

namespace Zalvevex {
	public class UiCoreInstaller : Installer<UiCoreInstaller> {
		public override void InstallBindings () {
			Container.Bind<WaitPanelService>().AsSingle();
		}
	}
}
