/*
 * Runs image generation before the refresh, so a texture replaced by the first system is collected
 * and applied by the second in the same pass.
 */
using Entitas;

namespace Zalvevex
{
    public class BlurredBackgroundSystem : Feature
    {
        public BlurredBackgroundSystem(Contexts contexts, GameConfig config)
        {
            Add(new BlurredBackground.GenerateImageSystem(contexts));
            Add(new BlurredBackground.RefreshBlurredImagesSystem(contexts));
        }
    }
}
