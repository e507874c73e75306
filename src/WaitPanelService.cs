/*
 * Injectable wrapper passing Show and Hide on to the WaitPanel singleton.
 */
using Zalvevex.GUI;

namespace Zalvevex {
	public class WaitPanelService {
		public void Show () {
			WaitPanel.Instance.Show(false);
		}

		public void Hide () {
			WaitPanel.Instance.Hide();
		}
	}
}
