/*
 * Unique meta component present while an ad shows; closeAction tells HandleAdEndSystem what to do
 * afterwards.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common;

namespace Zalvevex.Ads {
    [Meta, Unique]
    public class AdDisplayingComponent : IComponent {
        public AdCloseAction closeAction;
    }
}
