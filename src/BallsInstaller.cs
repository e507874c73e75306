/*
 * Loads every BallAsset under the Resources Balls folder and binds them in the container. It
 * queues each one for injection so its injected members are filled when the container resolves
 * queued objects.
 */
using Zenject;
using UnityEngine;

namespace Zalvevex
{
    public class BallsInstaller : Installer<BallsInstaller>
    {
        public override void InstallBindings()
        {
            {
                var assets = Resources.LoadAll<BallAsset>("Balls/");
                Container.BindInstances(assets);
                foreach (var asset in assets)
                {
                    Container.QueueForInject(asset);
                }
            }
        }
    }
}
