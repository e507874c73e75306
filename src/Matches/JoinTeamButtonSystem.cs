/*
 * Shows or hides the two join-team UI elements each time the meta flag UpdateMatchesUi is set.
 * JoinTeamButtonSystem groups both reactive systems. On execute, each one opens or closes every UI
 * entity in its group through the IPanelView stored on that entity. The normal button opens only
 * when the player is not in a team and has reached the unlock level from the social-panel config.
 * The locked button opens only when the player is not in a team and is below that level. For a
 * player in a team both stay closed, so at most one of them is ever open.
 */
using System.Collections.Generic;
using Zalvevex.Common;
using Zalvevex.EntitasExtensions;
using Entitas;
using Zalvevex.Common.Account;
using Zalvevex.Common.Data;
using Zalvevex.Http;
using UnityEngine;
using Zenject;

namespace Zalvevex.Matches 
{
    /// <summary>
    /// Holds the panel view of a join-team button, which the join-team button views register on
    /// themselves.
    /// </summary>
    [Ui]
    public class JoinTeamButtonComponent : IComponent
    {
        public IPanelView frame;
    }

    [Ui]
    public class JoinTeamLockedButtonComponent : IComponent
    {
        public IPanelView frame;
    }
    
    public class JoinTeamButtonSystem : InjectableFeature
    {
        public JoinTeamButtonSystem(Contexts contexts, GameConfig config) : base("JoinTeamButton")
        {
            Add(new ShowJoinTeamButtonSystem(contexts, config));
            Add(new ShowJoinTeamLockedButtonSystem(contexts, config));
        }
    }
    
    public class ShowJoinTeamButtonSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        private readonly GameConfig _config;
        readonly IGroup<UiEntity> _listenerGroup;

        /// <summary>
        /// This field is filled by injection, not by the constructor, so it stays null until the
        /// container has injected this system.
        /// </summary>
        [Inject]
        TeamHelperService _teamService;

        
        public ShowJoinTeamButtonSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
            _listenerGroup = _contexts.ui.GetGroup(UiMatcher.JoinTeamButton);
        }
        
        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // The default collector fires when the flag is added. Filter then drops the entity if
            // the flag was cleared again before this system runs.
            return context.CreateCollector(MetaMatcher.UpdateMatchesUi);
        }
        
        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagUpdateMatchesUi;
        }
        
        protected override void Execute(List<MetaEntity> entities)
        {
            // Example: with unlockLevel 5, a level 3 player outside a team gets this button closed
            // and the locked one opened. At level 5 this button opens instead.
            if (_teamService.IsInTeam || _contexts.meta.playerLevel.value < _config.lockSocialPanelConfig.unlockLevel)
            {
                _listenerGroup.ForEach(e => e.joinTeamButton.frame.Close());
            }
            else
            {
                _listenerGroup.ForEach(e => e.joinTeamButton.frame.Open());
            }
        }
    }
    
    public class ShowJoinTeamLockedButtonSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        private readonly GameConfig _config;
        readonly IGroup<UiEntity> _listenerGroup;

        [Inject]
        TeamHelperService _teamService;

        
        public ShowJoinTeamLockedButtonSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = config;
            _listenerGroup = _contexts.ui.GetGroup(UiMatcher.JoinTeamLockedButton);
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
            // This is the mirror of the condition in ShowJoinTeamButtonSystem, limited to players
            // below the level. Being in a team closes the locked button too.
            if (!_teamService.IsInTeam && _contexts.meta.playerLevel.value < _config.lockSocialPanelConfig.unlockLevel)
            {
                _listenerGroup.ForEach(e => e.joinTeamLockedButton.frame.Open());
            }
            else
            {
                _listenerGroup.ForEach(e => e.joinTeamLockedButton.frame.Close());
            }
        }
    }
}
