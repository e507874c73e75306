/*
 * Stamps the running app version as the save version after the migrations have run. It always
 * writes the local key, and also the cloud key when the device is synced.
 */
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.Migration
{
	public class UpdateVersionSystem : IInitializeSystem
    {
        [Inject] private readonly MigrationService _migrationService;

        public void Initialize()
        {
            int originalSaveVersion = _migrationService.CurrentVersion;

            PersistentStorage.SetDontSync("tbs.saveVersion.local");
            PersistentStorage.SetInt("tbs.saveVersion.local", _migrationService.CurrentVersion);

            if(CloudSaveManager.IsDeviceSynced) 
            {
                // The cloud key gets the same CurrentVersion value as the local key.
                PersistentStorage.SetInt("tbs.saveVersion.cloud", originalSaveVersion);
            }
        }
    }
}
