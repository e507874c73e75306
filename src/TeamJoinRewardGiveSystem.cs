/*
 * Grants the one-time team-join reward. When the TeamJoined flag is added and the reward is still
 * available, an award alert for the configured reward name is shown. Availability is then cleared
 * both in the meta context and in persistent storage, so the reward is not granted again in this
 * session or after a restart.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
	public class TeamJoinRewardGiveSystem : ReactiveSystem<MetaEntity>
	{
		readonly IGroup<UiEntity> _viewGroup;
		readonly Contexts _contexts;
		string _rewardName;
		
		public TeamJoinRewardGiveSystem(Contexts contexts, GameConfig config) : base(contexts.meta)
		{
			_viewGroup = contexts.ui.GetGroup(UiMatcher.TeamView);
			_contexts = contexts;
			_rewardName = config.teamJoinRewardConfig.rewardName;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector(MetaMatcher.TeamJoined.Added());
		}

		protected override bool Filter(MetaEntity entity)
		{
			// Both flags must be set; when the persisted availability was false at startup,
			// joining a team grants nothing.
			return entity.flagTeamJoined && _contexts.meta.flagTeamJoinedRewardAvailable;
		}

		protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
		{
			ShrekinhioAlertManager.Instance.ShowAlert(new ItemAwardPack("TeamJoined", _rewardName), null);

			// Clearing this flag removes the component, which makes TeamJoinShowRewardViewSystem
			// close the reward views.
			_contexts.meta.flagTeamJoinedRewardAvailable = false;
			// The key is the same one TeamJoinRewardStartSystem reads, so the reward stays spent
			// after a restart.
			PersistentStorage.SetBool("tbs.teamJoinRewardAvailable", false);
		}
	}
}
