/*
 * Binds the three migrations to IMigration so Zenject can hand them together, as a list, to the
 * single shared MigrationService.
 */
using Zenject;

namespace Zalvevex.Migration
{
	public class MigrationInstaller : Installer<MigrationInstaller>
	{
		public override void InstallBindings()
		{
			Container.Bind<IMigration>().To<TrickSaveMigration>().AsSingle();
			Container.Bind<IMigration>().To<OnboardingMigration>().AsSingle();
			Container.Bind<IMigration>().To<ExpAndLevelSaveMigration>().AsSingle();
			Container.Bind<MigrationService>().AsSingle();
		}
	}
}
