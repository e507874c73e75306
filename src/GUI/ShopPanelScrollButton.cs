/*
 * Wires its Button's click to replace the meta context's ScrollShopPanel value with this button's
 * section.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Zalvevex.GUI {
	[RequireComponent(typeof(Button))]
	public class ShopPanelScrollButton : MonoBehaviour {
		public ShopSections section;

		private Contexts _contexts;

		private void Awake() {
			var button = GetComponent<Button>();
			button.onClick.AddListener(Click);
		}

		[Inject]
		private void Init(Contexts contexts) {
			_contexts = contexts;
		}

		protected virtual void Click() {
			_contexts.meta.ReplaceScrollShopPanel(section);
		}
	}
}
