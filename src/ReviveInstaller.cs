/*
 * Binds ReviveService as a single shared instance in the Zenject container.
 */
using Zenject;

namespace Zalvevex {
	public class ReviveInstaller: Installer<ReviveInstaller> {
		public override void InstallBindings() {
			Container.Bind<ReviveService>().AsSingle();
		}
	}
}
