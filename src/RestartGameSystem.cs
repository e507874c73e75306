/*
 * Groups the restart systems: cloud-sync restart requests first, then the system that performs
 * flagged restarts.
 */
namespace Zalvevex {
    public class RestartGameSystem : InjectableFeature {
        public RestartGameSystem(Contexts contexts) : base("RestartGameSystem"){
	        Add(new RestartGameOnCloudSaveSyncSystem(contexts));
	        Add(new StartRestartGameSystem(contexts));
        }
    }
}
