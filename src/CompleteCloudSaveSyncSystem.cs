/*
 * Bridges the static cloud-sync event into the entity world: it subscribes on Initialize and
 * unsubscribes on TearDown, and each sync calls SaveService to raise the completion flag.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
	public class CompleteCloudSaveSyncSystem: IInitializeSystem, ITearDownSystem
	{
		[Inject]
		readonly SaveService _saveService;

		public void Initialize()
		{
			Common.CloudSaveManager.SyncedFromCloud += CloudSaveManager_SyncedFromCloud;
		}

		public void TearDown()
		{
			Common.CloudSaveManager.SyncedFromCloud -= CloudSaveManager_SyncedFromCloud;
		}

		void CloudSaveManager_SyncedFromCloud ()
		{
			_saveService.SetCloudSaveComplete ();
		}
	}
}
