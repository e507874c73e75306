/*
 * A pulsing hand pointer for the powerup tutorial. It registers itself as a ui view on Awake and
 * starts invisible and click-through. Open fades it in and starts or resumes an endless scale
 * yoyo. Close fades it out and pauses the loop after the fade.
 */
using DG.Tweening;
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex.Onboarding.PowerupTutorial
{
    [RequireComponent(typeof(CanvasGroup))]
    public class HandPointerView : Base, IView, IPanelView
    {
        private Tweener _tweener;
        
        private CanvasGroup _canvasGroup;

        protected override void Awake()
        {
            base.Awake();

            // Registered with a view component only and no step, so
            // OpenClosePowerupStepWindowSystem never matches it. PowerupClickPointerWindow opens
            // and closes it.
            Contexts.sharedInstance.ui.CreateEntity().AddView(this);

            _canvasGroup = GetComponent<CanvasGroup>();
            _canvasGroup.interactable = false;
            _canvasGroup.blocksRaycasts = false;
            
            _canvasGroup.alpha = 0;
        }

        public void Close()
        {
            _canvasGroup.DOFade(0, .5f).OnComplete(() =>
            {
                if (_tweener != null) _tweener.Pause();
            });
        }

        public void Open()
        {
            // Reusing the first tween means repeated opens resume one loop instead of stacking
            // scale tweens.
            if (_tweener != null)
                _tweener.Play();
            else
                _tweener = transformCached.DOScale(1.2f, .5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
            
            
            _canvasGroup.DOFade(1, .5f);
        }
    }
}
