/*
 * Refreshes every team frame view when the unique TeamStateUpdate flag is set on the meta context,
 * then clears the flag. Setting the flag again re-adds it, which triggers another refresh.
 */
using Entitas;

namespace Zalvevex
{
	public class RefreshTeamViewSystem : ReactiveSystem<MetaEntity>
	{
		private readonly IGroup<UiEntity> _viewGroup;
		private readonly Contexts _contexts;
		
		public RefreshTeamViewSystem(Contexts contexts) : base(contexts.meta)
		{
			_viewGroup = contexts.ui.GetGroup(UiMatcher.TeamView);
			_contexts = contexts;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			// Only the addition of the flag triggers this system, so clearing it in Execute does
			// not cause a second run.
			return context.CreateCollector(MetaMatcher.TeamStateUpdate.Added());
		}

		protected override bool Filter(MetaEntity entity)
		{
			// This skips the batch if the flag was already cleared before Execute ran.
			return entity.flagTeamStateUpdate;
		}

		protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
		{
			MetaEntity entity = entities.SingleEntity();

			RefreshViews();

			// Clearing the flag is what lets a later set count as a new addition.
			entity.flagTeamStateUpdate = false;
		}
		
		protected void RefreshViews() 
		{
			var views = _viewGroup.GetEntities();

			foreach (var view in views) {
				view.teamView.instance.Refresh();
			}
		}
	}
}
