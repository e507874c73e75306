/*
 * Reacts to the UpdateMatchesUi meta flag by closing every match status frame and, when the user
 * is in a team, switching on the loading indicator. MatchStatusFrameSystem adds the hide system
 * before the indicator system, so they run in that order. Frames reopen later, when a match-status
 * notification reaches them as listeners. The loading indicator switches itself off on that same
 * notification.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvevex.EntitasExtensions;
using Entitas;
using UnityEngine;
using Zenject;

namespace Zalvevex.Matches
{
    [Ui]
    public class MatchStatusFrameComponent : IComponent { public IPanelView frame;}
    
    /// <summary>
    /// Marked Unique in the UI context, although ShowLoadingIndicator reads it through a group and
    /// takes the first entity it finds.
    /// </summary>
    [Entitas.CodeGeneration.Attributes.Unique]
    [Ui]
    public class MatchStatusLoadingIndicatorComponent : IComponent
    {
        public Zalvevex.Common.GUI.ILoadingIndicator indicator;
    }

    public class MatchStatusFrameSystem : InjectableFeature
    {
        public MatchStatusFrameSystem(Contexts contexts) : base("MatchStatusFrame")
        {
            Add(new HideMatchStatusFrameSystem(contexts));
            Add(new ShowLoadingIndicatorSystem(contexts));
        }
    }

    public class HideMatchStatusFrameSystem : ReactiveSystem<MetaEntity>
    {
        Contexts _contexts;
        IGroup<UiEntity> _listenerGroup;

        public HideMatchStatusFrameSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _listenerGroup = _contexts.ui.GetGroup(UiMatcher.MatchStatusFrame);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.UpdateMatchesUi);
        }
        
        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagUpdateMatchesUi;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // Both MatchStatusFrame and BattleStartsSoonFrame register under this component, so
            // both close here. The next status notification reopens whichever one matches the
            // in-battle state.
            _listenerGroup.ForEach(e => e.matchStatusFrame.frame.Close());
        }
    }

    public class ShowLoadingIndicatorSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        readonly IGroup<UiEntity> _loadingIndicator;
        
        [Inject]
        TeamHelperService _teamService;
        
        public ShowLoadingIndicatorSystem(Contexts context) : base(context.meta)
        {
            _contexts = context;
            _loadingIndicator = _contexts.ui.GetGroup(UiMatcher.MatchStatusLoadingIndicator);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // Added is given explicitly. It is the same event the sibling systems get from their
            // default collectors.
            return context.CreateCollector(MetaMatcher.UpdateMatchesUi.Added());
        }
      
        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagUpdateMatchesUi;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // A user outside a team gets no indicator, matching CurrentMatchStatusService, which
            // sends no status notification that would switch it off.
            if (_teamService.IsInTeam)
            {
                ShowLoadingIndicator();
            }
        }

        private void ShowLoadingIndicator()
        {
            UiEntity[] entities = _loadingIndicator.GetEntities();
            // With no indicator registered nothing happens. With several, only the first one the
            // group returns is switched on.
            if (entities.Length > 0)
            {
                entities.First().matchStatusLoadingIndicator.indicator.On();
            }
        }
    }
}
