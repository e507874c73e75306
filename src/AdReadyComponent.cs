/*
 * Meta component marking that an ad of the given type is ready.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex {
    [Meta]
    public class AdReadyComponent : IComponent {
        public AdProvider.AdType adType;
    }
}
