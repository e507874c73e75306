/*
 * Runs the migration steps in order: detect a first session, run the migrations against the saved
 * version, then record the current version.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
	public class MigrationSystem : InjectableFeature
	{
		public MigrationSystem(Contexts contexts, GameConfig config)
		{
			Add(new Migration.CheckFirstSessionSystem(contexts));
			Add(new Migration.RunMigrationsSystem(contexts));
			Add(new Migration.UpdateVersionSystem());
		}
	}
}
