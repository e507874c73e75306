/*
 * Entitas systems that turn ad events in the meta context into game reactions. An AdStart entity
 * mutes sound and is then flagged for destruction. Adding the unique AdDisplaying component opens
 * every ad panel, and removing it closes them. An AdEndData entity runs the stored close action,
 * removes AdDisplaying and tells AdFlowController the ad ended. Round-state changes also feed
 * AdFlowController: Finished counts a game and Running clears the recent-rewarded flag. Services
 * arrive through Zenject field injection, which InjectableFeature performs after construction.
 */
using Entitas;
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex.Ads
{
    public class CloseAdPanelSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<UiEntity> _panelGroup;

        public CloseAdPanelSystem(Contexts contexts) : base(contexts.meta)
        {
            _panelGroup = contexts.ui.GetGroup(UiMatcher.AdPanel);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Reacting to removal closes the panel as soon as HandleAdEndSystem, or any other
            // code, removes AdDisplaying.
            return context.CreateCollector(MetaMatcher.AdDisplaying.Removed());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Skips the entity if AdDisplaying was added back before this ran, so a new ad's panel
            // stays open.
            return !entity.hasAdDisplaying;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            var panelEntities = _panelGroup.GetEntities();
            foreach (var panelEntity in panelEntities)
            {
                panelEntity.adPanel.instance.Close();
            }
        }
    }

    public class ConsumeAdStartEventsSystem : ReactiveSystem<MetaEntity>
    {
        public ConsumeAdStartEventsSystem(Contexts contexts) : base(contexts.meta)
        {
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) 
        {
            return context.CreateCollector(MetaMatcher.AdStart);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasAdStart;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities) 
        {
            foreach (var ad in entities) {
                // Only flags the entity; MuteMusicSystem, which is added earlier in AdsSystem,
                // collects the same AdStart entities through its own collector.
                ad.flagDestroy = true;
            }
        }
    }

    public class HandleAdEndSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        /// <summary>
        /// Injected fields stay null until the container injects this system, so Execute relies on
        /// injection having happened first.
        /// </summary>
        [Inject] readonly RoundStateService _roundStateService;
        [Inject] readonly GameStateService _gameStateService;
        [Inject] readonly AdFlowController _adFlowController;


        public HandleAdEndSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) 
        {
            return context.CreateCollector(MetaMatcher.AdEndData);
        }

        protected override bool Filter(MetaEntity entity) 
        {
            return entity.hasAdEndData;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities) 
        {
            // Execute runs once per batch, so several AdEndData entities in one frame yield one
            // close action; with no AdDisplaying present, only the end time is recorded.
            if (_contexts.meta.hasAdDisplaying) {
                PerformAdEndAction();
            }
            // Any ad end, rewarded or not, restarts the interstitial timer in AdFlowController.
            _adFlowController.NotifyAdEnd();
        }

        protected void PerformAdEndAction() {
            // Close actions other than MainMenu and StartRound do nothing here, but the component
            // is still removed.
            switch (_contexts.meta.adDisplaying.closeAction) {
                case AdCloseAction.MainMenu:
                    _gameStateService.RequestStateChange(GameState.MainMenu);
                    break;
                case AdCloseAction.StartRound:
                    _roundStateService.StartRound();
                    break;
            }
            // Removing the unique component triggers CloseAdPanelSystem, which is added later in
            // AdsSystem and so runs in the same pass.
            _contexts.meta.RemoveAdDisplaying();
        }
    } 
    
    public class MuteMusicSystem : ReactiveSystem<MetaEntity> {
        [Inject] SoundsService _soundsService;

        public MuteMusicSystem(Contexts contexts) : base(contexts.meta) { }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.AdStart);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.hasAdStart;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities) {
            // Called once per batch, however many AdStart entities were collected.
            _soundsService.Mute();
        }
    }

    public class NotifyRoundFinishedSystem : ReactiveSystem<MetaEntity>
    {
        [Inject] readonly AdFlowController _adFlowController;

        public NotifyRoundFinishedSystem(Contexts contexts) : base(contexts.meta) { }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) 
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity) 
        {
            // Only a change to Finished counts; other round states are ignored.
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            // One call per batch, so two finished rounds collected together add a single game.
            _adFlowController.NotifyRoundFinished();
        }
    }

    public class OpenAdPanelSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<UiEntity> _panelGroup;

        public OpenAdPanelSystem(Contexts contexts) : base(contexts.meta)
        {
            _panelGroup = contexts.ui.GetGroup(UiMatcher.AdPanel);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.AdDisplaying);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasAdDisplaying;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            var panelEntities = _panelGroup.GetEntities();
            foreach (var entity in panelEntities) {
                // Opens every registered ad panel; with none registered, nothing happens.
                entity.adPanel.instance.Open();
            }
        }
    }

    public class ResetRecentlyWatchedRewardedAdSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        [Inject] readonly AdFlowController _adFlowController;

        public ResetRecentlyWatchedRewardedAdSystem(Contexts contexts) : base(contexts.meta) {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) 
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity) 
        {
            // A round entering Running ends the recently-watched block, so a rewarded ad
            // suppresses interstitials only until the next round starts.
            return entity.hasRoundState && entity.roundState.value == RoundState.Running;
        }

        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities) 
        {
            _adFlowController.ResetRecentlyWatchRewardedAd();
        }
    }
}
