/*
 * Revive modal view. On open it shows the gem price and shows the ad button only when a revive ad
 * is available and the device is online. It also starts a countdown that drains the timer image.
 * Choosing ad, gems or reject, or letting the countdown run out, reports to ReviveService and
 * closes the panel. Injection registers the panel in the UI context, where OpenReviveModalSystem
 * finds and pushes it.
 */
using Zalvevex.Network;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.GUI
{

    public class RevivePanel : Common.GUI.Panel, IView, IFrameView
    {
        public float openDelay;

        public Button adButton;
        public Button gemsButton;
        public PriceLabel gemPriceLabel;
        public Button rejectButton;

        public Image timerImage;

        public CanvasGroup canvasGroup;
        public GameObject adInfo;
        
        [Inject]
        private readonly ReviveService _service;
        /// <summary>
        /// Built once in Init; auto-kill is off so the same tween can be restarted on every open.
        /// </summary>
        private Tween _countdownTween;
        
        [Inject]
        private readonly CurrentNetworkStatusService _networkService;

        
        
        [Inject]
        protected void Init(Contexts contexts)
        {
            RegisterView(contexts);
            SetupButtonListeners();
            CreateCountdownTween();
        }
        
        private void RegisterView(Contexts contexts)
        {
            var entity = contexts.ui.CreateEntity();
            entity.AddView(this);
            entity.isRevivePanel = true;
        }

        private void SetupButtonListeners()
        {
            adButton.onClick.AddListener(ConfirmWithAd);
            gemsButton.onClick.AddListener(ConfirmWithGems);
            rejectButton.onClick.AddListener(Reject);
        }
        
        private void CreateCountdownTween()
        {
            // Fills linearly from the current amount to 0 over modalDisplayDuration; if it
            // completes without being paused, Reject runs as though the player declined.
            _countdownTween = timerImage.DOFillAmount(0, GameConfig.Instance.reviveConfig.modalDisplayDuration)
                .SetEase(Ease.Linear)
                .SetAutoKill(false)
                .OnComplete(Reject)
                .Pause();
        }
        
        
        /// <summary>
        /// Explicit interface member, reachable only through an IFrameView reference such as the
        /// one OpenReviveModalSystem holds.
        /// </summary>
        void IFrameView.Refresh()
        {
            Push();
        }
        
        
        public override void OnOpen()
        {
            // The top menu stays disabled while the modal is up; FinaliseClose re-enables it.
            TopMenu.SetInteractable(false);
            
            base.OnOpen();
            
            gemPriceLabel.SetPrice(_service.RevivePrice);
            
            var isConnected = _networkService.GetCurrent().InternetConnectionAvailable;
            adButton.gameObject.SetActive(_service.IsReviveAdAvailable &&isConnected);
            adInfo.SetActive(false);

            //  make sure, player cannot accidentally reject revive, when touching the panel while it is beginning
            Timer.InvokeDelayed(0.75f, () => { canvasGroup.interactable = true; }, false);

            // Set after scheduling the delayed enable, so touches are ignored for the first 0.75
            // seconds after opening.
            canvasGroup.interactable = false;
            // Restarts the countdown from full, including any delay, on every open.
            _countdownTween.Restart(true);
        }

        private void PauseTimer()
        {
            _countdownTween.Pause();
        }

        private void Reject()
        {
            _service.RejectRevive();
            FinaliseClose();
        }
        
        private void ConfirmWithGems()
        {
            _service.ConfirmReviveWithGems();
            FinaliseClose();
        }

        private void ConfirmWithAd()
        {
            _service.ConfirmReviveWithAd();
            FinaliseClose();
        }

        /// <summary>
        /// Pausing first stops the countdown's OnComplete from calling Reject after the player has
        /// already chosen.
        /// </summary>
        private void FinaliseClose()
        {
            PauseTimer();
            Pop();
            TopMenu.SetInteractable(true);
        }
    }

}
