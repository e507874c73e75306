/*
 * When a round finishes, shows or hides every internet-dependent view according to whether the
 * network status service reports being online. This brings back in line views that
 * InternetDependentView otherwise toggles only at injection or when the network status changes.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Network;
using Zenject;

namespace Zalvevex.Endless
{
    public class HideIfNoInternetSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        readonly IGroup<UiEntity> _viewGroup;

        /// <summary>
        /// Zenject field; it must be injected before Execute runs.
        /// </summary>
        [Inject]
        CurrentNetworkStatusService _networkStatus;

        public HideIfNoInternetSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
            _viewGroup = _contexts.ui.GetGroup(UiMatcher.InternetDependentView);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RoundState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            UpdateViews(_networkStatus.IsOnline);
        }

        /// <summary>
        /// One online check is applied to all views at once; with no registered views, nothing
        /// happens.
        /// </summary>
        protected void UpdateViews(bool show)
        {
            var entities = _viewGroup.GetEntities();
            foreach (var entity in entities)
            {
                var view = entity.internetDependentView.view;
                if (show)
                {
                    view.Show();
                }
                else
                {
                    view.Hide();
                }
            }
        }
    }
}
