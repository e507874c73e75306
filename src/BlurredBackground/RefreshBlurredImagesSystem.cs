/*
 * Pushes the latest blurred texture to every view registered with a BlurredImage component
 * whenever the unique BlurredTexture is added or replaced.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex.BlurredBackground
{
    public class RefreshBlurredImagesSystem : ReactiveSystem<UiEntity>
    {
        private IGroup<UiEntity> _viewGroup;

        public RefreshBlurredImagesSystem(Contexts contexts) : base(contexts.ui)
        {
            _viewGroup = contexts.ui.GetGroup(UiMatcher.BlurredImage);
        }

        protected override ICollector<UiEntity> GetTrigger(IContext<UiEntity> context)
        {
            return context.CreateCollector(UiMatcher.BlurredTexture);
        }

        protected override bool Filter(UiEntity entity)
        {
            return entity.hasBlurredTexture;
        }

        protected override void Execute(List<UiEntity> entities)
        {
            // Because BlurredTexture is unique, the batch holds one entity, which SingleEntity
            // requires.
            var blurredTextureEntity = entities.SingleEntity();
            var blurredTexture = blurredTextureEntity.blurredTexture.renderTexture;
            var viewEntities = _viewGroup.GetEntities();

            // Views registered after this pass keep their current texture until the next
            // replacement.
            foreach (var viewEntity in viewEntities)
            {
                viewEntity.blurredImage.instance.Refresh(blurredTexture);
            }
        }
    }
}
