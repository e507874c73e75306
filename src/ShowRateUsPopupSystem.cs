using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine;
using Action = System.Action;

namespace Zalvevex {
    public class ShowRateUsPopupSystem : ReactiveSystem<MetaEntity> {

        private readonly Contexts _contexts;
        private string appleId = "YOUR_APPLE_APP_ID";
        public ShowRateUsPopupSystem(Contexts contexts, GameConfig config) : base(contexts.meta) {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.AnyOf(MetaMatcher.GameState, MetaMatcher.RoundState));

        }

        protected override bool Filter(MetaEntity entity) {
            return (CheckGameState(entity) || CheckRoundState(entity)) && CheckIfPopupCanBeShown();
        }

        protected override void Execute(List<MetaEntity> entities) {
	        ShowIngameRateUsPopup();
	        _contexts.ui.flagCanRateUsPopupBeShown = false;
            _contexts.ui.flagOnRateUsPopupShow = true;

        }

        private bool CheckGameState(MetaEntity entity) {
            return entity.hasGameState && entity.gameState.previous == GameState.Endless;
        }

        private bool CheckRoundState(MetaEntity entity) {
            return entity.hasRoundState && entity.roundState.value == RoundState.Idle;
        }

        private bool CheckIfPopupCanBeShown() {
            return _contexts.ui.flagCanRateUsPopupBeShown;
        }
#if UNITY_IOS
	    private void ShowIosNativeRateUsPopup() {
	        IOSDialog.onDialogPopupComplete += IOSDialog_onDialogPopupComplete;
	        var rate = new NativeRateUS(LocalizationManager.GetLocalizedText("Rate_Header"), LocalizationManager.GetLocalizedText("Rate_Content"), LocalizationManager.GetLocalizedText("RATE_US_POPUP_RATE"), LocalizationManager.GetLocalizedText("RATE_US_POPUP_LATER"), LocalizationManager.GetLocalizedText("RATE_US_POPUP_DECLINE"));
	        rate.SetAppleId(appleId);
	        rate.InitRateUS();
	    }
#endif
	    private void ShowIngameRateUsPopup() {
		    var popupParams = new ModalWindowParams {
			    Content = LocalizationManager.GetLocalizedText("Rate_Content"),
			    Header = LocalizationManager.GetLocalizedText("Rate_Header"),
			    Position = ModalWindowPosition.Middle,
			    CloseEnable = false
		    };	   
		    ModalManager.PushWindow().Show(popupParams,
			    new ButtonSetUp(LocalizationManager.GetLocalizedText("RATE_US_POPUP_RATE"), OnYesClick),
			    new ButtonSetUp(LocalizationManager.GetLocalizedText("RATE_US_POPUP_LATER"), OnLaterClick),
			    new ButtonSetUp(LocalizationManager.GetLocalizedText("RATE_US_POPUP_DECLINE"), OnDeclineClick)
		    );  
	    }
#if UNITY_IOS
        private void IOSDialog_onDialogPopupComplete(MessageState state) {
	        switch (state) {
		        case MessageState.ActionOne:
			        OnYesClick();
			        break;
		        case MessageState.ActionThree:
			        OnDeclineClick();
			        break;
		        case MessageState.ActionTwo:
			        OnLaterClick();
			        break;
		        default:
			        Debug.LogError("Unexpected MessageState in ShowRateUsPopupSystem onDialogPopupComplete: " + state);
			        break;
	        }
	        IOSDialog.onDialogPopupComplete -= IOSDialog_onDialogPopupComplete;
        }
#endif
	    private void OnYesClick() {
		    OpenURL.RateUs(Application.identifier);
		    PersistentStorage.SetBool("tbs.rateUs.ratedUs", true);
	    }

	    private void OnLaterClick() { }

	    private void OnDeclineClick() {
		    PersistentStorage.SetBool("tbs.rateUs.ratedUs", true);
	    }
    }
}
