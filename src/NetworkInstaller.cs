/*
 * Binds one shared instance each of the current-status and ping-check network services.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex
{
	public class NetworkInstaller : Installer<NetworkInstaller>
	{
		public override void InstallBindings()
		{
			Container.Bind<Network.CurrentNetworkStatusService>().AsSingle();
			Container.Bind<Network.CheckNetworkStatusService>().AsSingle();
		}
	}
}
