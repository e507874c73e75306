/*
 * Connects round ends and match-status changes to their effects. When a meta entity's RoundState
 * becomes Finished, AddScoreService adds the current round score to the team. The two notify
 * systems react to the unique flags set by CurrentMatchStatusService. Each one calls
 * MatchStatusChanged on every registered listener, passing true for the in-battle flag and false
 * for the other. It then clears its flag so that the next update can set it again and retrigger
 * the collector.
 */
using System.Collections.Generic;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.UI;
using Zalvevex.EntitasExtensions;
using Zalvevex.Http;
using Entitas;
using Messages.Commands;
using Zenject;

namespace Zalvevex.Matches
{
    public class MatchesCoreSystem : InjectableFeature
    {
        public MatchesCoreSystem(Contexts contexts) : base("MatchesCore")
        {
            Add(new AddTeamScoreOnRoundEndSystem(contexts));
            Add(new NotifyMatchStatusInBattleListenerSystem(contexts));
            Add(new NotifyMatchStatusNotInBattleListenerSystem(contexts));
        }
    }

    public class AddTeamScoreOnRoundEndSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        [Inject]
        AddScoreService _scoreService;
        
        public AddTeamScoreOnRoundEndSystem(Contexts contexts) : base(contexts.meta) {
            _contexts = contexts;        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            // The collector catches RoundState being added or replaced. Filter keeps only entities
            // whose state is Finished when the system runs.
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities) 
        {
            // The score is added once per execute, however many entities were collected. Several
            // Finished changes in one frame therefore add the score only once.
            _scoreService.AddCurrentScoreForTeam();
        }
    }

    public class NotifyMatchStatusInBattleListenerSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        IGroup<MetaEntity> _listenerGroup;

        public NotifyMatchStatusInBattleListenerSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _listenerGroup = _contexts.meta.GetGroup(MetaMatcher.MatchStatusListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.MatchStatusChangedIsInBattle);
        }
        
        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagMatchStatusChangedIsInBattle;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // The listener group is copied to an array first, so a callback that creates or
            // destroys listener entities does not disturb the loop.
            MetaEntity[] entitiesOut = _listenerGroup.GetEntities();
            foreach (MetaEntity metaEntity in entitiesOut)
            {
                metaEntity.matchStatusListener.listener.MatchStatusChanged(true);
            }

            // Clearing removes the unique flag component. Setting the flag true on the next update
            // then re-adds it and fires this collector. If the flag stayed set, setting it true
            // again would change nothing and later updates would be missed.
            _contexts.meta.flagMatchStatusChangedIsInBattle = false;
        }
    }
    
    public class NotifyMatchStatusNotInBattleListenerSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        IGroup<MetaEntity> _listenerGroup;

        public NotifyMatchStatusNotInBattleListenerSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _listenerGroup = _contexts.meta.GetGroup(MetaMatcher.MatchStatusListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.MatchStatusChangedNotInBattle);
        }
        
        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagMatchStatusChangedNotInBattle;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            MetaEntity[] entitiesOut = _listenerGroup.GetEntities();
            foreach (MetaEntity metaEntity in entitiesOut)
            {
                // Listeners get false here. BattleStartsSoonFrame opens on this value, and
                // MatchEndCounter and the loading indicator react to either value.
                metaEntity.matchStatusListener.listener.MatchStatusChanged(false);
            }

            _contexts.meta.flagMatchStatusChangedNotInBattle = false;
        }
    }
}
