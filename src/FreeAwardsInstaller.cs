/*
 * Binds one shared FreeAwardsService, a facade over the meta context's free-award components. Its
 * reads go straight to the unique counter and timestamp, so InitFreeAwardsSystem must have run
 * first. A claim only raises a flag, which RequestFreeAwardSystem acts on later.
 */
using System;
using Entitas;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class FreeAwardsInstaller : Installer<FreeAwardsInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<FreeAwardsService>().AsSingle();
        }
    }

    public class FreeAwardsService
    {
        private readonly Contexts _contexts;

        public FreeAwardsService(Contexts contexts)
        {
            _contexts = contexts;
        }

        public bool IsFreeAwardAvailable
        {
            get { return _contexts.meta.freeAwardsCounter.value > 0; }
        }

        public int FreeAwardsCount
        {
            get { return _contexts.meta.freeAwardsCounter.value; }
        }

        public DateTime FreeAwardsAddedTime
        {
            get { return _contexts.meta.freeAwardsAddedTime.value; }
        }

        public void FreeAwardRequest()
        {
            _contexts.meta.flagRequestFreeAward = true;
        }

        public void AddFreeAwardsListener(IFreeAwardsListener listener)
        {
            // Each call creates a new entity, so the same listener can end up registered more than
            // once.
            _contexts.meta.CreateEntity().AddFreeAwardsListener(listener);
        }

        /// <summary>
        /// Removes every registration of this listener.
        /// </summary>
        public void RemoveFreeAwardsListener(IFreeAwardsListener listener)
        {
            // Iterates a snapshot array, so destroying matches mid-loop does not disturb the
            // iteration; listeners are matched by reference.
            foreach (var entity in _contexts.meta.GetGroup(MetaMatcher.FreeAwardsListener).GetEntities())
            {
                if (entity.freeAwardsListener.listener == listener)
                {
                    entity.Destroy();
                }
            }
        }
    }
}
