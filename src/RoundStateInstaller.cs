/*
 * Binds RoundStateService as one shared instance in the Zenject container.
 */
using Entitas;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class RoundStateInstaller : Installer<RoundStateInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<RoundStateService>().AsSingle();
        }
    }
}
