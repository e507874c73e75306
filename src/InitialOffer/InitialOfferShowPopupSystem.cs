/*
 * Shows the initial offer popup and grants a reward ball when a rewarded ad is watched. At
 * construction it looks up the reward ball named in config and turns its Exp buff into a
 * whole-number percentage used in the popup text. Setting the popup flag triggers Execute, which
 * clears the flag and shows either the offer or an error popup, depending on ad readiness and
 * connectivity. A successful ad ends the reminder, stamps the end time with now so the offer is
 * never started again, and equips the ball.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using UnityEngine.Analytics.Experimental;
using Zenject;

namespace Zalvevex.InitialOffer
{
    public class InitialOfferShowPopupSystem : ReactiveSystem<MetaEntity>
    {
        private const string HEADER = "INITIAL_OFFER_HEADER";
        private const string CONTENT = "INITIAL_OFFER_CONTENT";
        private const string BUTTON_TEXT = "INITIAL_OFFER_BUTTON_TEXT";

        private const string SERVER_ERROR = "SERVER_ERROR";
        private const string ATTENTION_HEADER = "attention_header";

        private const string BALL_ICON_ID = "InitialOfferBall";

        private readonly Contexts _contexts;
        private readonly InitialOfferConfig _config;

        /// <summary>
        /// These fields are filled by field injection after the constructor runs, so the
        /// constructor must not use them.
        /// </summary>
        [Inject] private readonly AdFlowController _adFlowController;
        [Inject] private readonly Zalvevex.Network.CurrentNetworkStatusService _currentNetworkStatusService;

        private BallAsset _ballAsset;

        private int _expBonus;

        public InitialOfferShowPopupSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config.initialOfferConfig;

            // The ball must exist and BallController must already be available when this system is
            // built.
            _ballAsset = BallController.Instance.GetBallByName(_config.rewardBallName);

            foreach (BuffEntry buff in _ballAsset.Buffs)
            {
                if (buff.buff == BuffType.Exp)
                {
                    // The buff parameter becomes a percentage, truncated toward zero: 0.25 gives
                    // 25, and 0.333 gives 33. If the ball has no Exp buff, _expBonus stays 0.
                    _expBonus = (int)(100f * buff.param);
                    break;
                }
            }
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.InitialOfferShowPopup.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // The flag is cleared first; setting an already-true flag raises no event, so later
            // requests would otherwise never trigger.
            _contexts.meta.isInitialOfferShowPopup = false;

            // The offer is shown only if the ad is ready and the device is online; otherwise the
            // error popup appears.
            if (_adFlowController.IsRewardedAdReady("InitialOffer") && _currentNetworkStatusService.IsOnline)
            {
                ShowPopup();
            }
            else
            {
                ShowNoInternetPopup();
            }
        }

        private void ShowNoInternetPopup()
        {
            // This popup has no button setup, and it also passes _expBonus to string.Format.
            ModalManager.PushWindow().Show(ModalWindowParams.Default.SetContent(string.Format(LocalizationManager.GetLocalizedText(SERVER_ERROR), _expBonus))
                                                                     .SetContentFontSize(18).SetHeader(LocalizationManager.GetLocalizedText(ATTENTION_HEADER))
                                                                     .SetPause(false));
        }

        private void ShowPopup()
        {
            // {0} in the localized content receives the exp bonus percentage.
            ModalManager.PushWindow().Show(ModalWindowParams.Default.SetContent(string.Format(LocalizationManager.GetLocalizedText(CONTENT), _expBonus))
                                                                     .SetContentFontSize(18).SetHeader(LocalizationManager.GetLocalizedText(HEADER)).SetIcon(SpriteDictionary.GetById(BALL_ICON_ID))
                                                                     .SetPause(false), 
                                                           new ButtonSetUp(LocalizationManager.GetLocalizedText(BUTTON_TEXT), OnClick,
                                                                           null, true, true, 17.0f));
        }

        private void OnClick()
        {
            // Nothing happens when the ad fails or is skipped, so the reminder keeps running and
            // the offer can be reopened.
            _adFlowController.RequestRewardedAd("InitialOffer", succeded =>
            {
                if (succeded)
                {
                    if (_contexts.meta.isInitialOfferReminder)
                    {
                        // Removing the flag makes the hide system close the reminder buttons.
                        _contexts.meta.isInitialOfferReminder = false;
                    }

                    // Setting the end time to now means it is persisted as already expired.
                    // Because the component stays present, the start system's filter never passes
                    // again.
                    _contexts.meta.ReplaceInitialOfferReminderEndTime(UnbiasedTime.Instance.Now());

                    _ballAsset.SetOwned();
                    BallController.Instance.Equip(_ballAsset);

                    // The alert receives the same reward ball name that was set owned and
                    // equipped.
                    ShrekinhioAlertManager.Instance.ShowAlert(new ItemAwardPack("InitialOffer", _config.rewardBallName));
                }
            });
        }
    }
}
