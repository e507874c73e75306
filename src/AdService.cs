using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex {
    /// <summary>
    /// Turns ad lifecycle calls into meta entities for the ad systems.
    /// </summary>
    public class AdService
    {
        readonly Contexts _contexts;

        /// <summary>
        /// The adProvider parameter is accepted but not stored.
        /// </summary>
        protected AdService(Contexts contexts, AdProvider adProvider) {
            _contexts = contexts;
        }

        public void CreateAdEnd(string id, AdProvider.AdType type, AdProvider.AdStatus status, string placement) {
            _contexts.meta.CreateEntity().AddAdEndData(id, type, status, placement);
        }

        public void CreateAdStart(AdProvider.AdType type) {
            //This is just a sanity fallback so that an ad is not shown when it is not ready:
            //ad ready entities of this type are removed when an ad of that type is about to be shown
            var adReadyEntities = _contexts.meta.GetEntities(MetaMatcher.AdReady);
            foreach (var adReadyEntity in adReadyEntities) {
                // hasAdReady is checked again because flagging a destroy earlier in the loop can
                // change an entity.
                if (adReadyEntity.hasAdReady && adReadyEntity.adReady.adType == type) {
                    adReadyEntity.flagDestroy = true;
                }
            }
            
            // The start event is created after the ready markers are cleared, so reactive systems
            // never see a start and a ready of the same type together.
            _contexts.meta.CreateEntity().AddAdStart(type);
        }

        public void CreateAdReady(AdProvider.AdType type) {
            _contexts.meta.CreateEntity().AddAdReady(type);
        }
    }
}
