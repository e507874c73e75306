/*
 * Panel that shows the UI context's blurred render texture on its RawImage. Init caches the image
 * only once, and each OnOpen assigns the texture that is current at that moment before the base
 * opening logic runs.
 */
using Entitas;
using Zalvevex.Common.GUI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex
{
    [RequireComponent(typeof(RawImage), typeof(CanvasGroup))]
    public class BlurredPanel : Panel
    {
        Camera _mainCamera;
        RawImage _image;
        CanvasGroup _canvas;

        [Inject]
        readonly Contexts _contexts;

        protected override void Init()
        {
            // Guard keeps repeated Init calls from re-running base initialization.
            if (_initialized)
            {
                return;
            }

            base.Init();

            _image = GetComponent<RawImage>();
        }

        public override void OnOpen()
        {
            _image.texture = _contexts.ui.blurredTexture.renderTexture;

            base.OnOpen();
        }
    }
}
