/*
 * Binds ModalWindow.Factory in Zenject so that each Create call instantiates windowPrefab and
 * returns its ModalWindow component.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex.Common.GUI
{
	public class
		ModalInstaller : MonoInstaller
	{
		public GameObject
			windowPrefab;

		public override void
			InstallBindings()
		{
			Container.BindFactory<ModalWindow, ModalWindow.
					Factory>()
				.FromComponentInNewPrefab(windowPrefab);
		}
	}
}
