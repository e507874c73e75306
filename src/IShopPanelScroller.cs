/*
 * Shop scroller contract that scrolls to a ShopSections value.
 */
using UnityEngine;

namespace Zalvevex
{
    public interface IShopPanelScroller
    {
        void ScrollTo(ShopSections section);
    }
}
