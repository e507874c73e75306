/*
 * Scrolls each shop panel scroller on the ui context to the section named in the unique meta
 * scroll request, whenever that request is added or replaced. Unlike main-menu switching, it does
 * not check the game state.
 */
using Entitas;

namespace Zalvevex
{
	class ScrollShopPanelSystem : ReactiveSystem<MetaEntity>
	{
		private readonly IGroup<UiEntity> _panelGroup;
		private readonly Contexts _contexts;

		public ScrollShopPanelSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.meta)
		{
			_panelGroup = contexts.ui.GetGroup(UiMatcher.ShopPanelScroller);
			_contexts = contexts;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector(MetaMatcher.ScrollShopPanel);
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.hasScrollShopPanel;
		}

		protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
		{
            UiEntity[] panels = _panelGroup.GetEntities();

            for (int i = 0; i < panels.Length; i++)
            {
                UiEntity panel = panels[i];

				// The section is read from the unique component, so several requests in one frame
				// resolve to the latest one.
				panel.shopPanelScroller.instance.ScrollTo(_contexts.meta.scrollShopPanel.section);
			}
		}
	}
}
