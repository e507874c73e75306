/*
 * Marks cloud sync completion by creating a new meta entity carrying the completed flag; each call
 * adds another entity.
 */
namespace Zalvevex
{
	public class SaveService
	{
		readonly Contexts _contexts;

		public SaveService(Contexts contexts)
		{
			_contexts = contexts;
		}

		public void SetCloudSaveComplete()
		{
			var entity = _contexts.meta.CreateEntity ();
			entity.flagCloudSaveSyncCompleted = true;
		}
	}
}
