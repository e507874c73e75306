/*
 * Groups the save systems in order, so a flag raised by SaveOnModeChangeSystem is handled by
 * HandleSaveRequestSystem in the same pass.
 */
namespace Zalvevex
{
	public class SaveSystem: InjectableFeature
	{
		public SaveSystem(Contexts contexts, GameConfig config) : base("Save System")
		{
			Add (new CompleteCloudSaveSyncSystem ());

			Add (new SaveOnModeChangeSystem (contexts));
			Add (new HandleSaveRequestSystem (contexts));
		}
	}
}
