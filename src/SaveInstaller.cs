/*
 * Zenject installer that binds one shared SaveService instance in the container.
 */
using Zenject;

namespace Zalvevex
{
	public class SaveInstaller : Installer<SaveInstaller>
	{
		public override void InstallBindings()
		{
			Container.Bind<SaveService> ().AsSingle ();
		}
	}
}
