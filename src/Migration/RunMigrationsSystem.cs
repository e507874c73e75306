/*
 * Runs the migrations at start-up against the save version stored last time, except on a first
 * session. The device's cloud sync state decides whether the cloud or the local version key is
 * read.
 */
using System;
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.Migration
{
	public class RunMigrationsSystem : IInitializeSystem
    {
		private const int _defaultMigrationVersion = 0;

        /// <summary>
        /// Field-injected after construction, so it cannot be used inside the constructor.
        /// </summary>
        [Inject] private readonly MigrationService _migrationService;
        private readonly Contexts _contexts;

        public RunMigrationsSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            if (_contexts.meta.isFirstSession)
            {
                return;
            }

            bool isDeviceSyncedWithCloud = CloudSaveManager.IsDeviceSynced;

            string key = isDeviceSyncedWithCloud ? "tbs.saveVersion.cloud" : "tbs.saveVersion.local";
            // With no stored version, the default 0 makes every migration with a positive Version
            // apply.
            int version = PersistentStorage.GetInt(key, _defaultMigrationVersion);

            // Exceptions are caught here, so Initialize returns normally and later initialize
            // systems, such as the version update, still run.
            try
            {
                RunMigration(version);
            }
            catch (Exception)
            {
            }
        }

        private void RunMigration(int actualVersion)
        {
            _migrationService.Run(actualVersion);
        }
    }
}
