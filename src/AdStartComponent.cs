/*
 * Meta event for an ad of the given type starting; MuteMusicSystem and ConsumeAdStartEventsSystem
 * react to it.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex {
    [Meta]
    public class AdStartComponent : IComponent {
        public AdProvider.AdType adType;
    }
}
