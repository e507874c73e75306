/*
 * UI-context component linking an entity to an IBlurredImage view so systems can push textures to
 * it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.BlurredBackground
{
    [Ui]
    public class BlurredImageComponent : IComponent
    {
        public IBlurredImage instance;
    }
}
