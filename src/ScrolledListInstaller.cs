/*
 * Binds ScrolledListItemFactory as transient, so each injection gets its own factory with its own
 * pool and prefab.
 */
using Zalvevex;
using Zalvevex.Common.GUI;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
	public class
		ScrolledListInstaller : Installer<ScrolledListInstaller>
	{
		public override void InstallBindings()
		{
			Container.Bind<ScrolledListItemFactory>().AsTransient();
		}
	}
}
