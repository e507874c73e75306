/*
 * Unique meta request naming the shop section to scroll to.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
	[Meta,Unique]
	public class ScrollShopPanelComponent : IComponent
	{
		public ShopSections section;
	}
}
