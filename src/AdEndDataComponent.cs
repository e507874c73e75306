/*
 * Meta component describing a finished ad by its id, type, end status and placement;
 * HandleAdEndSystem reacts to it.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex {
    [Meta]
    public class AdEndDataComponent : IComponent {
        public string id;
        public AdProvider.AdType type;
        public AdProvider.AdStatus status;
        public string placement;
    }
}
