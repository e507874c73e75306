/*
 * Holds the serializable ad tuning values and the Zenject bindings for the ad services.
 * AdFlowController reads AdConfig through GameConfig.
 */
using System;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex {

    [Serializable]
    public class AdConfig {
        public int interstitialStage2InterstitialsCount,
            interstitialStage3InterstitialsCount,
            interstitialStage2GamesCount,
            interstitialStage3GamesCount,
            minGamesBetweenIntestitials;

        public float minSecondsBetweenInterstitials;

        public int trickTreshold;
    }

    public class AdInstaller : Installer<AdInstaller>
    {
        public override void InstallBindings() {
            // Binds AdProvider to an existing component of the concrete provider type found in the
            // scene hierarchy, as one shared instance.
            Container.Bind<AdProvider>().To<AppodealProvider>().FromComponentInHierarchy().AsSingle();
            Container.Bind<AdService>().AsSingle();
            Container.Bind<AdFlowController>().AsSingle();
            // NonLazy builds the locator at install time, so its static Instance is set then
            // rather than on first request.
            Container.Bind<AdFlowControllerLocator>().AsSingle().NonLazy();
        }
    }
}
