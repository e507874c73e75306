/*
 * Binds GameRestartService as a single shared instance in the Zenject container.
 */
using Zalvevex.Common;
using Zenject;

namespace Zalvevex {
	public class GameRestartInstaller: Installer<GameRestartInstaller> {
		public override void InstallBindings() {
			Container.Bind<GameRestartService>().AsSingle();
		}
	}
}
