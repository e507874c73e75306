/*
 * This reactive meta system starts the initial offer a single time. It runs when the game state
 * becomes the main menu, or the gameplay tutorial entered straight from character selection. It
 * also needs the device online, a rewarded ad ready, and no stored end time. When all hold, it
 * sets the end time to now plus the configured timeout and raises both the popup request and the
 * reminder flag.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex.InitialOffer
{
    public class InitialOfferStartSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        private readonly InitialOfferConfig _config;

        [Inject] private readonly AdFlowController _adFlowController;
        [Inject] private readonly Zalvevex.Network.CurrentNetworkStatusService _currentNetworkStatusService;

        public InitialOfferStartSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config.initialOfferConfig;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.GameState.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // No end time means the offer has never started in this storage; once set, it is saved
            // and reloaded, so the offer never restarts.
            return !_contexts.meta.hasInitialOfferReminderEndTime && 
                    entity.hasGameState && 
                    _currentNetworkStatusService.IsOnline &&
                   _adFlowController.IsRewardedAdReady("InitialOffer") &&
                   (entity.gameState.current == GameState.MainMenu ||
                   (entity.gameState.current == GameState.GamePlayTutorial && entity.gameState.previous == GameState.CharacterSelection));
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // rewardReminderTimeout is in seconds; for example, 86400 puts the end time one day
            // ahead.
            var endTime = UnbiasedTime.Instance.Now().AddSeconds(_config.rewardReminderTimeout);
            // Replacing the end time triggers the save system, which persists it.
            _contexts.meta.ReplaceInitialOfferReminderEndTime(endTime);
            // The popup flag triggers InitialOfferShowPopupSystem, and the reminder flag lets the
            // button show system open the buttons.
            _contexts.meta.isInitialOfferShowPopup = true;
            _contexts.meta.isInitialOfferReminder = true;
        }
    }
}
