/*
 * This feature's single system waits for the bootstrapper to finish and then initializes scene
 * scripts. For each sub-scene root, it calls Init on every BaseInitializable found there. It
 * subscribes to BootDone in Initialize and unsubscribes in TearDown. Because of that, Init runs on
 * each BootDone raised between those two calls.
 */
using Entitas;
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex
{
    public class InitScriptsSystem : Feature
    {
        public InitScriptsSystem(Contexts contexts, GameConfig gameConfig)
        {
            Add(new InitializeBaseInitializableSystem());
        }
    }

    public class InitializeBaseInitializableSystem : IInitializeSystem, ITearDownSystem
    {
        public InitializeBaseInitializableSystem() { }

        public void Initialize()
        {
            BootStrapper.BootDone += OnBootDone;
        }

        public void TearDown()
        {
            BootStrapper.BootDone -= OnBootDone;
        }

        private void OnBootDone()
        {
            var subScenes = SubSceneManager.GetAllSubScenes();
            foreach (var subScene in subScenes)
            {
                // The true argument includes inactive objects, so components on disabled objects
                // get Init too.
                var inits = subScene.Root.GetComponentsInChildren<BaseInitializable>(true);
                foreach (var init in inits)
                {
                    init.Init();
                }
            }
        }
    }
}
