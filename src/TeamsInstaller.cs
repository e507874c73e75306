/*
 * Binds TeamsService as a single shared instance in the Zenject container.
 */
using Zenject;

namespace Zalvevex
{
	public class TeamsInstaller : Installer<TeamsInstaller> {
	    public override void InstallBindings()
	    {
		    Container.Bind<TeamsService>().AsSingle();
	    }
	}
}
