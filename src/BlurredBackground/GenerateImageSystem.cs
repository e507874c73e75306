/*
 * Renders a fresh blurred background whenever the meta CurrentLocation is added or replaced. The
 * RenderBlurTexture object is moved to the main-menu camera anchor's pose, rendered, and moved
 * back. Its texture is stored as the unique UI BlurredTexture, which RefreshBlurredImagesSystem
 * then hands to every blurred image view.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Zalvevex.BlurredBackground
{
    public class GenerateImageSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;

        public GenerateImageSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.CurrentLocation);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasCurrentLocation;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var cameraTransform = FindCameraTransform();
            var renderer = Object.FindObjectOfType<RenderBlurTexture>();
            var rendererTransform = renderer.transform;
            // The original pose is saved so the renderer returns to where it was after this one
            // render.
            var oldPosition = rendererTransform.position;
            var oldRotation = rendererTransform.rotation;
            
            rendererTransform.position = cameraTransform.position;
            rendererTransform.rotation = cameraTransform.rotation;
            renderer.DoRender();
            
            rendererTransform.position = oldPosition;
            rendererTransform.rotation = oldRotation;
            
            // Replacing the unique component re-triggers RefreshBlurredImagesSystem on every
            // render, not only the first.
            _contexts.ui.ReplaceBlurredTexture(renderer.Texture);
        }

        private Transform FindCameraTransform()
        {
            // Returns the transform of the first anchor whose gameState is MainMenu, or null if no
            // anchor has it.
            var cameraAnchors = Object.FindObjectsOfType<MenuCameraAnchor>();

            foreach (var cameraAnchor in cameraAnchors)
            {
                if (cameraAnchor.gameState == GameState.MainMenu)
                {
                    return cameraAnchor.transformCached;
                }
            }

            return null;
        }
    }
}
