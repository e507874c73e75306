/*
 * Opens and closes a tab by activating or deactivating its cached GameObject.
 */
namespace Zalvevex.GUI {
	public class SimpleTab : Tab {
		public override void Open() {
			this.gameObjectCached.SetActive(true);
		}

		public override void Close() {
			this.gameObjectCached.SetActive(false);
		}
	}
}
