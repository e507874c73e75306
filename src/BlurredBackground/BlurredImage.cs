/*
 * UI image that shows the blurred background. On injection it registers in the UI context with a
 * BlurredImage component and caches its RawImage. After that, RefreshBlurredImagesSystem can swap
 * its texture through Refresh.
 */
using Entitas.CodeGeneration.Attributes;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.BlurredBackground
{
    [RequireComponent(typeof(RawImage))]
    public class BlurredImage : MonoBehaviour, IBlurredImage
    {
        private RawImage _rawImage;

        public void Refresh(Texture blurredTexture)
        {
            _rawImage.texture = blurredTexture;
        }

        [Inject]
        private void Init(Contexts contexts)
        {

            var e = contexts.ui.CreateEntity();
            e.AddBlurredImage(this);

            // Refresh relies on this cached reference, so it has to run after injection.
            _rawImage = GetComponent<RawImage>();
        }
    }
}
