/*
 * Unique ui component holding the scroller that shop scroll requests drive.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
	[Ui,Unique]
	public class ShopPanelScrollerComponent : IComponent
	{
		public IShopPanelScroller instance;
	}
}
