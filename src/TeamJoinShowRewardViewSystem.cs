/*
 * Keeps the team-join reward views in step with the TeamJoinedRewardAvailable flag by opening them
 * while the flag is set and closing them when it is cleared.
 */
using Entitas;
using UnityEngine;

namespace Zalvevex
{
	public class TeamJoinShowRewardViewSystem : ReactiveSystem<MetaEntity>
	{
		readonly IGroup<UiEntity> _viewGroup;
		readonly Contexts _contexts;
		
		public TeamJoinShowRewardViewSystem(Contexts contexts) : base(contexts.meta)
		{
			_contexts = contexts;
			_viewGroup = _contexts.ui.GetGroup(UiMatcher.TeamJoinedRewardView);
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			// Both adding and removing the flag trigger this system, so the views follow every
			// change of availability.
			return context.CreateCollector(MetaMatcher.TeamJoinedRewardAvailable.AddedOrRemoved());
		}

		protected override bool Filter(MetaEntity entity)
		{
			// Filter accepts every entity because, after a removal, the entity no longer has the
			// flag; filtering on the flag would drop exactly the close case.
			return true;
		}

		protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
		{
			var views = _viewGroup.GetEntities();

			foreach (var view in views) {
				// The current flag on the context decides Open or Close, rather than which change
				// happened.
				if (_contexts.meta.flagTeamJoinedRewardAvailable) {
					view.teamJoinedRewardView.instance.Open();
				}
				else {
					view.teamJoinedRewardView.instance.Close();
				}
			}
		}
	}
}
