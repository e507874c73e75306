/*
 * A pulsing hand pointer. On Awake it registers itself as a ui entity and starts invisible and
 * click-through. Open fades the canvas group in over half a second and starts or resumes an
 * endless scale yoyo. Close fades it out and pauses the loop once the fade ends.
 */
using DG.Tweening;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.Onboarding.CollectExp
{
    [RequireComponent(typeof(CanvasGroup))]
    public class CollectExpTutorialHandPointerView : Base, IView, IPanelView
    {
        /// <summary>
        /// Created on the first Open and reused after that, so repeated Open calls resume one loop
        /// instead of stacking new scale tweens.
        /// </summary>
        private Tweener _tweener;
        
        private CanvasGroup _canvasGroup;

        protected override void Awake()
        {
            base.Awake();

            Contexts.sharedInstance.ui.CreateEntity().AddCollectExpTutorialHandPointerView(this);

            _canvasGroup = GetComponent<CanvasGroup>();
            _canvasGroup.interactable = false;
            _canvasGroup.blocksRaycasts = false;
            
            _canvasGroup.alpha = 0;
        }

        public void Close()
        {
            _canvasGroup.DOFade(0, .5f).OnComplete(() =>
            {
                // Pausing only after the fade finishes keeps the pulse visible while the pointer
                // fades out.
                if (_tweener != null) _tweener.Pause();
            });
        }

        public void Open()
        {
            if (_tweener != null)
                _tweener.Play();
            else
                _tweener = transformCached.DOScale(1.2f, .5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            
            
            _canvasGroup.DOFade(1, .5f);
        }
    }
}
