/*
 * Registers itself on a new ui entity at injection so other code can reach it through
 * IShopPanelScroller. It forwards ScrollTo to the AnchorContainer on the same object.
 */
using UnityEngine;
using Zenject;

namespace Zalvevex.GUI {
	public class ShopPanelScroller : MonoBehaviour, IShopPanelScroller {
		AnchorContainer _anchorContainer;

		void Awake() {
			_anchorContainer = GetComponent<AnchorContainer>();
		}

		[Inject]
		private void Init(Contexts contexts) {
			contexts.ui.CreateEntity().AddShopPanelScroller(this);
		}

		void IShopPanelScroller.ScrollTo(ShopSections section) {
			_anchorContainer.ScrollTo(section);
		}
	}
}
