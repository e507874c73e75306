/*
 * Manages the UpdateMatchesUi meta flag that drives the matches UI systems. MatchesUIService sets
 * it when MatchManager reports new results. RoundEndMatchesUpdateSystem sets it when a round's
 * state becomes Finished. MatchesUpdatedSystem clears it after it has fired, so the next set adds
 * the component again and retriggers every collector watching it. A system on the same flag that
 * runs after the clear has the entity dropped by its Filter.
 */
using System.Collections.Generic;
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.GUI;
using Zalvevex.Common.Tutorial.Presentations;
using Zalvevex.Common.UI;
using Zalvevex.EntitasExtensions;
using Zalvevex.FacebookSDK.Login;
using Zalvevex.Http;
using Zalvevex.Matches.Ui;
using Entitas;
using Messages.Commands;
using Zenject;

namespace Zalvevex.Matches
{
    /// <summary>
    /// A flag component, unique in the meta context and exposed as flagUpdateMatchesUi through the
    /// custom prefix.
    /// </summary>
    [Entitas.CodeGeneration.Attributes.Unique]
    [Meta]
    [Entitas.CodeGeneration.Attributes.CustomPrefix("flag")]
    public class UpdateMatchesUiComponent : IComponent { }


    public class MatchesUIService
    {
        Contexts _contexts;
        
        [Inject]
        void Inject(Contexts contexts)
        {
            _contexts = contexts;
            // Every result update from MatchManager raises the UI flag, whether or not the user is
            // in a team.
            Manager<MatchManager>.Instance.MatchResultsUpdated.Add(MatchManager_MatchesUpdated);
        }

        private void MatchManager_MatchesUpdated(CurrentMatchResult obj)
        {
            UpdateMachesUI(true);
        }

        public void UpdateMachesUI(bool updating)
        {
            // Setting true while the flag is already true changes nothing and fires no collector.
            // The flag therefore has to be cleared between updates.
            _contexts.meta.flagUpdateMatchesUi = updating;
        }
    }

    public class MatchesUpdatedSystem : ReactiveSystem<MetaEntity> {
        readonly Contexts _contexts;

        [Inject]
        MatchesUIService _service;
        
        public MatchesUpdatedSystem(Contexts context) : base(context.meta) {
            _contexts = context;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.UpdateMatchesUi);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.flagUpdateMatchesUi;
        }

        protected override void Execute(List<MetaEntity> entities) 
        {
            // Clearing here re-arms the flag for the next result or round end.
            _service.UpdateMachesUI(false);
        }
    }

    public class RoundEndMatchesUpdateSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        
        [Inject]
        MatchesUIService _service;
        
        public RoundEndMatchesUpdateSystem(Contexts context) : base(context.meta) {
            _contexts = context;
        }
        
        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.RoundState);
        }
        
        protected override bool Filter(MetaEntity entity) {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }
        
        protected override void Execute(List<MetaEntity> entities) 
        {
            _service.UpdateMachesUI(true);
        }
    }
}
